/*
 * WeightModule is a minimal module: a Form whose single text box carries the weight through
 * parameters XML, the dialog and the text exports. The host-like test sets the actions and
 * parameters, shows the form, then reads the plain text, RTF, parameters and media back. Showing
 * the form appends " kg" and closes it with OK, so every later read sees "72 kg". The other tests
 * check that missing parameters read as an empty string, that user settings round-trip, and how
 * tab order and the "used" state of a table follow its cells.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Brividor.ModuleTemplateInterface;
using Xunit;

namespace DoctorsOffice.Tests.Libraries
{
    /// <summary>A module as a host loads it: a Form implementing IModuleTemplate.</summary>
    class WeightModule : Form, IModuleTemplate
    {
        /// <summary>
        /// The one piece of state: the ParametersXML getter and setter, both text exports and the
        /// Shown handler all read or write this text box.
        /// </summary>
        TextBox weight = new TextBox();
        public WeightModule() { Controls.Add(weight); }
        public string TemplateName { get { return "Peso"; } }
        public Image TemplateIcon { get { return new Bitmap(16, 16); } }
        public TemplateActions TemplateActions { get; set; }
        public string ParametersXML
        {
            get
            {
                // A fresh document on each read, with one root element and one child, so the text
                // "72 kg" gives exactly "<parameters><weight>72 kg</weight></parameters>".
                var doc = new XmlDocument();
                XmlElement root = doc.CreateElement("parameters");
                doc.AppendChild(root);
                TemplateHelpers.AppendXMLParameter(doc, root, "weight", weight.Text);
                return doc.OuterXml;
            }
            set
            {
                var doc = new XmlDocument();
                // LoadXml throws on text that is not well-formed XML; the weight is then read from
                // the root element.
                doc.LoadXml(value);
                weight.Text = TemplateHelpers.GetXMLParameter(doc.DocumentElement, "weight");
            }
        }
        public DialogResult ShowTemplateForm()
        {
            Helpers.CheckTemplateActivation(this);
            // Setting DialogResult in Shown closes the modal dialog as soon as it appears, so
            // ShowDialog returns OK with no user input, after the suffix is added.
            Shown += (s, e) => { weight.Text += " kg"; DialogResult = DialogResult.OK; };
            return ShowDialog();
        }
        public string GetRtfText(bool toClipboardToo) { return @"{\rtf1 Peso: " + weight.Text + "}"; }
        public string GetPlainText() { return "Peso: " + weight.Text; }
        /// <summary>
        /// Exactly one entry, built from the blank 16×16 icon; the test expects its type to read as
        /// Image.
        /// </summary>
        public ExportedMedia[] GetMedia() { return new[] { new ExportedMedia(TemplateIcon, "icona", false, "") }; }
    }

    [Collection("UI")]
    public class ModuleTemplateTests
    {
        // The host hands parameters in, runs the module in its trial and reads the results back
        [Fact]
        public void HostRunsAModule()
        {
            IModuleTemplate module = new WeightModule();
            module.TemplateActions = new TemplateActions(TemplateRtfTextAction.InsertText, TemplateParametersAction.GetAndSetParameters);
            module.ParametersXML = "<parameters><weight>72</weight></parameters>";
            // After this call the text box holds "72 kg", which the plain text, RTF and parameters
            // below all reflect.
            Assert.Equal(DialogResult.OK, module.ShowTemplateForm());
            Assert.Equal("Peso: 72 kg", module.GetPlainText());
            Assert.Contains("72 kg", module.GetRtfText(false));
            Assert.Equal("<parameters><weight>72 kg</weight></parameters>", module.ParametersXML);
            Assert.Equal(ExportedMediaType.Image, module.GetMedia()[0].mediaType);
            module.Dispose();
        }

        [Fact]
        public void MissingParameterReadsAsEmpty()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<parameters><a>1</a></parameters>");
            Assert.Equal("1", TemplateHelpers.GetXMLParameter(doc.DocumentElement, "a"));
            // Both a missing child and a null element give an empty string, not null.
            Assert.Equal("", TemplateHelpers.GetXMLParameter(doc.DocumentElement, "b"));
            Assert.Equal("", TemplateHelpers.GetXMLParameter(null, "a"));
        }

        [Fact]
        public void UserSettingsSurviveAndTabOrderFollowsCells()
        {
            Helpers.UserCustomSettings = new[] { "colonna", "larga" };
            Assert.Equal(new[] { "colonna", "larga" }, (string[])Helpers.UserCustomSettings);

            var table = new TableLayoutPanel { ColumnCount = 2, RowCount = 2 };
            var combo = new ComboBox();
            var text = new TextBox();
            // The text box goes in column 0, row 1 and the combo in column 1, row 0, and they are
            // added in that order. Numbering goes by cell, row first, so the combo gets 1 and the
            // text box 2 whatever the insertion order.
            table.Controls.Add(text, 0, 1);
            table.Controls.Add(combo, 1, 0);
            Helpers.SetTabOrderInTable(table);
            Assert.Equal(1, combo.TabIndex);
            Assert.Equal(2, text.TabIndex);
            // The table counts as used only once one of its controls holds text; setting the
            // combo's text turns it true.
            Assert.False(Helpers.IsTableUsed(table));
            combo.Text = "x";
            Assert.True(Helpers.IsTableUsed(table));
        }
    }
}
