using System;

namespace Brividor.VelriTra.Office
{
    /// <summary>
    /// Define a mapping column used in Excel spreadsheets
    /// to import and export data in other programs.
    /// </summary>
    [Serializable]
    public class ImportExportColumn
    {
        /// <summary>
        /// Used only for serialization.
        /// </summary>
        public int originalPosition;

        /// <summary>
        /// Used only for serialization.
        /// </summary>
        public bool useMe;

        /// <summary>
        /// A public parameterless constructor is required by XmlSerializer.
        /// </summary>
        public ImportExportColumn()
        {
        }
    }
}
