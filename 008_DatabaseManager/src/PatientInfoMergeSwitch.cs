using System;
using System.Drawing;
using System.Windows.Forms;

namespace DatabaseManager
{
    /// <summary>
    /// One field of a duplicate couple: shows the first and the second record's value and lets the
    /// user pick the one the merged record keeps.
    /// </summary>
    public partial class PatientInfoMergeSwitch : UserControl
    {
        private object firstValue;
        private object secondValue;

        public PatientInfoMergeSwitch(string fieldName)
        {
            InitializeComponent();
            fieldLabel.Text = fieldName;
        }

        /// <summary>
        /// Shows both values and selects the side whose value equals current (the first one when
        /// neither or both do).
        /// </summary>
        public void SetValues(object first, object second, object current)
        {
            firstValue = first;
            secondValue = second;
            firstRadioButton.Text = ValueText(first);
            secondRadioButton.Text = ValueText(second);

            bool pickSecond = !Object.Equals(current, first) && Object.Equals(current, second);
            secondRadioButton.Checked = pickSecond;
            firstRadioButton.Checked = !pickSecond;
            // Values that differ are marked so the user sees which fields need a choice.
            BackColor = Object.Equals(first, second) ? SystemColors.Control : Color.LightYellow;
        }

        /// <summary>
        /// The value of the side picked.
        /// </summary>
        public object SelectedValue
        {
            get { return secondRadioButton.Checked ? secondValue : firstValue; }
        }

        private static string ValueText(object value)
        {
            if (value == null)
                return "";
            if (value is DateTime)
                return ((DateTime)value).ToShortDateString();
            return value.ToString();
        }

        private void PatientInfoMergeSwitch_Resize(object sender, EventArgs e)
        {
            int half = Math.Max(10, (Width - fieldLabel.Width - 8) / 2);
            firstRadioButton.Width = secondRadioButton.Width = half;
            secondRadioButton.Left = firstRadioButton.Right + 4;
        }
    }
}
