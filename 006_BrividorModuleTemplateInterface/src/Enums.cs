/*
 * Four enums, each beginning with None, name what a template does with its RTF text, plain text,
 * parameters and media; TemplateActions holds one of each.
 */
namespace Brividor.ModuleTemplateInterface
{
    public enum TemplateRtfTextAction
    {
        None,
        AppendText,
        InsertText,
        SubstituteText,
    }

    public enum TemplatePlainTextAction
    {
        None,
        AppendText,
        InsertText,
        SubstituteText,
    }

    public enum TemplateParametersAction
    {
        None,
        GetParameters,
        SetParameters,
        GetAndSetParameters,
    }

    public enum TemplateMediaAction
    {
        None,
        GetImages,
    }
}
