// Example for Brividor.ModuleTemplateInterface: a small module Form implementing
// IModuleTemplate, loaded and run by a short host. The module runs in its trial (no key is made).
// With --auto the module window closes itself with OK.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Brividor.ModuleTemplateInterface;

/// <summary>
/// The module window: the two text boxes hold its whole state, and ParametersXML writes and reads
/// exactly these two values.
/// </summary>
class BloodPressureModule : Form, IModuleTemplate
{
    readonly TextBox systolic = new TextBox { Left = 10, Top = 10 };
    readonly TextBox diastolic = new TextBox { Left = 10, Top = 40 };

    public BloodPressureModule()
    {
        Text = TemplateName;
        // A button with a DialogResult closes the modal window with that result. As AcceptButton,
        // Enter presses it too.
        var ok = new Button { Text = "OK", Left = 10, Top = 70, DialogResult = DialogResult.OK };
        Controls.AddRange(new Control[] { systolic, diastolic, ok });
        AcceptButton = ok;
    }

    public string TemplateName { get { return "Pressione arteriosa"; } }
    /// <summary>
    /// Each read makes a new bitmap, so GetMedia gets an image of its own on every call.
    /// </summary>
    public Image TemplateIcon { get { return new Bitmap(16, 16); } }
    public TemplateActions TemplateActions { get; set; }

    public string ParametersXML
    {
        get
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("parameters");
            doc.AppendChild(root);
            TemplateHelpers.AppendXMLParameter(doc, root, "systolic", systolic.Text);
            TemplateHelpers.AppendXMLParameter(doc, root, "diastolic", diastolic.Text);
            return doc.OuterXml;
        }
        set
        {
            var doc = new XmlDocument();
            // LoadXml throws on text that is not well-formed XML, before either box is changed.
            doc.LoadXml(value);
            systolic.Text = TemplateHelpers.GetXMLParameter(doc.DocumentElement, "systolic");
            diastolic.Text = TemplateHelpers.GetXMLParameter(doc.DocumentElement, "diastolic");
        }
    }

    public DialogResult ShowTemplateForm()
    {
        // Activation is checked before the window opens. No key is made here, so the module runs
        // in its trial.
        Helpers.CheckTemplateActivation(this);
        return ShowDialog();
    }

    public string GetRtfText(bool toClipboardToo)
    {
        string rtf = @"{\rtf1\ansi PA: " + systolic.Text + "/" + diastolic.Text + @" mmHg\par}";
        // Clipboard access needs a single-threaded apartment, which Main's STAThread gives.
        if (toClipboardToo) Clipboard.SetText(rtf, TextDataFormat.Rtf);
        return rtf;
    }

    public string GetPlainText() { return "PA: " + systolic.Text + "/" + diastolic.Text + " mmHg"; }

    public ExportedMedia[] GetMedia() { return new[] { new ExportedMedia(TemplateIcon, TemplateName, false, GetPlainText()) }; }
}

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        IModuleTemplate module = new BloodPressureModule();
        module.TemplateActions = new TemplateActions(TemplateRtfTextAction.AppendText, TemplateParametersAction.GetAndSetParameters);
        // Set before the window shows, so the boxes open at 120 and 80.
        module.ParametersXML = "<parameters><systolic>120</systolic><diastolic>80</diastolic></parameters>";
        if (Array.IndexOf(args, "--auto") >= 0)
            ((Form)module).Shown += (s, e) => ((Form)module).DialogResult = DialogResult.OK;
        DialogResult result = module.ShowTemplateForm();
        Console.WriteLine("Module {0} closed with {1}", module.TemplateName, result);
        Console.WriteLine("Parameters: " + module.ParametersXML);
        Console.WriteLine("Plain text: " + module.GetPlainText());
        Console.WriteLine("RTF: " + module.GetRtfText(false));
        foreach (ExportedMedia media in module.GetMedia())
            Console.WriteLine("Media: {0} ({1}) {2}", media.title, media.mediaType, media.description);
        // Stores the module's parameters as the user's settings and reads them back through the
        // same property.
        Helpers.UserCustomSettings = module.ParametersXML;
        Console.WriteLine("User settings saved and read back: " + Helpers.UserCustomSettings);
        module.Dispose();
    }
}
