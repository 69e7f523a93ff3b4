using System;
using System.Windows.Forms;

namespace Brividor.VisitCustomFormsLibrary
{
    /// <summary>
    /// Chiede la chiave di licenza di un form personalizzato e mostra le visite di prova rimaste
    /// </summary>
    public partial class CustomFormRegistrationDialog : Form
    {
        public CustomFormRegistrationDialog(string formName, int trialVisitsLeft)
        {
            InitializeComponent();
            this.Text = "Registrazione " + formName;
            this.trialLabel.Text = string.Format("Visite di prova rimaste: {0}", trialVisitsLeft);
        }

        /// <summary>
        /// La chiave di licenza digitata dall'utente
        /// </summary>
        public string License
        {
            get { return licenseTextBox.Text.Trim(); }
        }
    }
}
