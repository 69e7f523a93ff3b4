using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DoctorsOffice.Tests
{
    /// <summary>Tests that make windows run one at a time, under xvfb-run.</summary>
    [CollectionDefinition("UI", DisableParallelization = true)]
    public class UICollection { }

    /// <summary>Helpers for the tests that make windows.</summary>
    public static class UI
    {
        /// <summary>The message of a message box (Mono's MessageBoxForm draws it itself); null for another window.</summary>
        public static string MessageText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? null : (string)text.GetValue(form);
        }
    }
}
