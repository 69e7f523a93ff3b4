using System;
using System.Windows.Forms;

namespace Brividor.VelriTra.Office
{
    /// <summary>
    /// Asks for one date (the custom start or end of a synchronisation range).
    /// </summary>
    public partial class DateDialog : Form
    {
        public DateDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The chosen day, without time; today until the user picks another one.
        /// </summary>
        public DateTime Date
        {
            get { return monthCalendar1.SelectionStart.Date; }
        }
    }
}
