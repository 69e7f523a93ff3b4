using System;

namespace Brividor.ModuleTemplateInterface
{
    /// <summary>
    /// By default RTF output is appended, while the plain text, parameters and media actions are
    /// None.
    /// </summary>
    public class TemplateActions
    {
        /// <summary>
        /// Rtf part:
        /// </summary>
        public TemplateRtfTextAction rtfTextAction = TemplateRtfTextAction.AppendText;

        /// <summary>
        /// Plain text Part
        /// </summary>
        public TemplatePlainTextAction plainTextAction = TemplatePlainTextAction.None;

        /// <summary>
        /// Parameters part
        /// </summary>
        public TemplateParametersAction parametersAction = TemplateParametersAction.None;

        /// <summary>
        /// Media part
        /// </summary>
        public TemplateMediaAction mediaAction = TemplateMediaAction.None;

        /// <summary>
        /// Extra stuff can be put here
        /// </summary>
        public string extraXML = null;

        /// <summary>
        /// Creates a Template with default parameters
        /// </summary>
        public TemplateActions()
        {

        }


        /// <summary>
        /// Makes a template with a selected rtfAction
        /// </summary>
        public TemplateActions(TemplateRtfTextAction rtfTextAction)
        {
            // All other actions keep their field defaults.
            this.rtfTextAction = rtfTextAction;
        }

        /// <summary>
        /// Makes a template with a selected rtfAction and parameters Action
        /// </summary>
        public TemplateActions(TemplateRtfTextAction rtfTextAction, TemplateParametersAction paramAction)
        {
            // The plain text and media actions keep their None defaults.
            this.rtfTextAction = rtfTextAction;
            this.parametersAction = paramAction;
        }

    }
}
