using System.Windows.Forms;

namespace Brividor.ModuleTemplateInterface
{
    /// <summary>
    /// Asks for the activation key of a template; the caller sets the title to the template name.
    /// </summary>
    public partial class TemplateActivationDialog : Form
    {
        public TemplateActivationDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The activation key typed by the user
        /// </summary>
        public string Activation
        {
            get { return activationTextBox.Text.Trim(); }
        }
    }
}
