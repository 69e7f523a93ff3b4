using System.Windows.Forms;

namespace Brividor.VelriTra
{
    /// <summary>
    /// Message box that can be shown above every other window, also when the caller has no form
    /// of its own (background operations, command-line runs).
    /// </summary>
    public static class Win32MessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "", false);
        }

        public static DialogResult Show(string text, string caption, bool topMost)
        {
            return Show(text, caption, topMost, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, bool topMost, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (!topMost)
                return MessageBox.Show(text, caption, buttons, icon);

            // An invisible top-most owner keeps the box above the other windows
            using (Form owner = new Form())
            {
                owner.TopMost = true;
                owner.ShowInTaskbar = false;
                owner.StartPosition = FormStartPosition.CenterScreen;
                owner.Size = new System.Drawing.Size(1, 1);
                owner.Opacity = 0;
                owner.Show();
                return MessageBox.Show(owner, text, caption, buttons, icon);
            }
        }
    }
}
