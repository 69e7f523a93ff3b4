using System.Windows.Forms;
using System.Drawing;
namespace Brividor.ModuleTemplateInterface
{
    /// <summary>
    /// Contract that each module implements. Helpers.StartTimer casts it to Form, so a template
    /// passed to CheckTemplateActivation must derive from Form. Its TemplateName also names the
    /// registry subkey that holds its license key.
    /// </summary>
    public interface IModuleTemplate
    {
        /// <summary>
        /// Name which appears in the module tree
        /// </summary>
        string TemplateName { get; }

        /// <summary>
        /// The color/icon which will be shown in the module tree
        /// </summary>
        Image TemplateIcon { get; }

        /// <summary>
        /// Shows the specialized form
        /// </summary>
        DialogResult ShowTemplateForm();

        /// <summary>
        /// Parameters which are used for automation
        /// </summary>
        string ParametersXML { get; set; }

        /// <summary>
        /// Descriptor which declares that parameters have been used to fill text contents
        /// </summary>
        TemplateActions TemplateActions { get; set; }

        /// <summary>
        /// Gets the specialized rtf representation of the form, as result of the operations
        /// </summary>
        string GetRtfText(bool toClipboardToo);

        /// <summary>
        /// Gets exported media 
        /// </summary>
        ExportedMedia[] GetMedia();

        /// <summary>
        /// Gets the plain text representation of the form, as result of the operations
        /// </summary>
        string GetPlainText();

        /// <summary>
        /// Disposes the template
        /// </summary>
        void Dispose();
    }
}
