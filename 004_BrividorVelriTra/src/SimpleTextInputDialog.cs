using System.Linq;
using System.Windows.Forms;

namespace Brividor.VelriTra
{
    public partial class SimpleTextInputDialog : Form
    {
        /// <summary>
        /// When groupboxTitle is null, the group box shows no caption.
        /// </summary>
        public SimpleTextInputDialog(string title, string subtitle, string groupboxTitle = null)
        {
            InitializeComponent();
            this.Text = title;
            this.subtitleLabel.Text = subtitle;
            this.groupBox1.Text = groupboxTitle;
        }

        /// <summary>
        /// provide text input on this property member
        /// and call ShowDialog.outResult can be 1 OK, 2 Cancel
        /// </summary>
        //input from user
        public string TextInput
        { get { return this.textBox1.Text; }
          // Set before ShowDialog to prefill the box. Read it only after OK, since Cancel leaves
          // the typed text in place.
          set { this.textBox1.Text = value; }
        } 
    }//end class
}//end namespace
