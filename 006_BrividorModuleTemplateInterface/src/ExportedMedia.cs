namespace Brividor.ModuleTemplateInterface
{
    public enum ExportedMediaType
    {
        Image,
        Video,
        Sound,
        Other,
    }
    /// <summary>
    /// Plain data record for one exported media item; every field is public and can be changed
    /// after construction.
    /// </summary>
    public class ExportedMedia
    {
        /// <summary>
        /// A string path which point to the location or the used object
        /// It can be a System.Drawing.Image for images
        /// </summary>
        public object media;

        /// <summary>
        /// The media title
        /// </summary>
        public string title;

        /// <summary>
        /// If the media description is an hyperlink or not
        /// </summary>
        public bool makeLink;

        /// <summary>
        /// The media description
        /// </summary>
        public string description;

        /// <summary>
        /// The type of media which is being exported
        /// </summary>
        public ExportedMediaType mediaType = ExportedMediaType.Image;

        /// <summary>
        /// XML Data with extra params
        /// </summary>
        public string extendedXML = null;

        /// <summary>
        /// An ID usefull to get stuff if needed
        /// </summary>
        public int databaseID = 0; 

        /// <summary>
        /// Makes a mediaObject new
        /// </summary>
        public ExportedMedia(object media, string title, bool makeLink, string description)
        {
            this.media = media;
            this.title = title;
            this.description = description;
            this.makeLink = makeLink;
        }

        /// <summary>
        /// Makes a mediaObject with only the media set
        /// </summary>
        public ExportedMedia(object media)
        {
            // Only media is set here, so title and description stay null, makeLink stays false and
            // mediaType stays Image.
            this.media = media;
        }
    }
}
