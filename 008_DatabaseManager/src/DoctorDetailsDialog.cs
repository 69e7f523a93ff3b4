/*
 * Shows a doctor's details in editable controls and, when OK passes its checks, writes them into
 * the object Clone returned, which the Doctor property hands to the caller. The colour button
 * writes its colour straight away. okButton_Click requires a surname and rejects a full name
 * another doctor in the list already has. Only then does it copy the remaining fields and set
 * DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DatabaseManager
{
    /// <summary>
    /// Edits a copy of a doctor's details; Doctor gives the edited copy after OK.
    /// </summary>
    public partial class DoctorDetailsDialog : Form
    {
        private Doctor doctor;
        private List<Doctor> doctors;

        public DoctorDetailsDialog(Doctor doctor, List<Doctor> doctors)
        {
            InitializeComponent();
            this.doctor = doctor.Clone();
            // A null list becomes an empty one, so the duplicate-name check on OK then finds no
            // clash.
            this.doctors = doctors ?? new List<Doctor>();

            label1.Text = Properties.Resources.TitleString;
            label2.Text = Properties.Resources.SurnameString;
            label3.Text = Properties.Resources.NameString;
            label4.Text = Properties.Resources.ProfessionString;
            label5.Text = Properties.Resources.SexString;
            label6.Text = Properties.Resources.BirthDateString;
            label7.Text = Properties.Resources.BirthPlaceString;
            label8.Text = Properties.Resources.AddressString;
            label12.Text = Properties.Resources.PhoneString;
            label13.Text = Properties.Resources.MobileString;
            label14.Text = Properties.Resources.EmailString;
            label15.Text = Properties.Resources.TaxID1String;
            label16.Text = Properties.Resources.TaxID2String;
            label19.Text = Properties.Resources.NotesString;

            titleTextBox.Text = doctor.title;
            surnameTextBox.Text = doctor.surname;
            nameTextBox.Text = doctor.name;
            professionTextBox.Text = doctor.profession;
            femaleCheckBox.Checked = doctor.sexIsFemale;
            // The picker can't show dates before 1753; an unset date shows today.
            if (doctor.birthDate >= birthDatePicker.MinDate && doctor.birthDate <= birthDatePicker.MaxDate)
                birthDatePicker.Value = doctor.birthDate;
            birthPlaceTextBox.Text = doctor.birthPlace;
            streetTextBox.Text = doctor.addressStreet;
            postalCodeTextBox.Text = doctor.addressPostalCode;
            cityTextBox.Text = doctor.addressCity;
            provinceTextBox.Text = doctor.addressProvince;
            phoneTextBox.Text = doctor.phone;
            mobileTextBox.Text = doctor.mobile;
            emailTextBox.Text = doctor.email;
            taxID1TextBox.Text = doctor.taxID1;
            taxID2TextBox.Text = doctor.taxID2;
            // NumericUpDown.Value throws outside Minimum..Maximum, so the stored type is clamped:
            // with a range of 0 to 10, a type of 15 shows as 10 and -2 as 0, and OK then saves the
            // clamped number.
            typeUpDown.Value = Math.Max(typeUpDown.Minimum, Math.Min(typeUpDown.Maximum, doctor.type));
            // Color.Empty marks that no colour was chosen; the button then keeps the normal
            // control colour.
            colourButton.BackColor = doctor.colour == Color.Empty ? SystemColors.Control : doctor.colour;
            notesTextBox.Text = doctor.notes;
        }

        public Doctor Doctor
        {
            get { return doctor; }
        }

        /// <summary>
        /// Opens the picker on the current colour when one is set; on OK the colour goes into the
        /// copy at once, and Cancel leaves it as it was.
        /// </summary>
        private void colourButton_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            if (doctor.colour != Color.Empty)
                cd.Color = doctor.colour;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                doctor.colour = cd.Color;
                colourButton.BackColor = cd.Color;
            }
            cd.Dispose();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Clears marks left by an earlier failed attempt, so only the current problem shows.
            errorProvider1.Clear();
            // A blank or whitespace-only surname stops here, before any field is written and
            // before DialogResult is set, so the dialog stays open.
            if (surnameTextBox.Text.Trim().Length == 0)
            {
                errorProvider1.SetError(surnameTextBox, Properties.Resources.SurnameString);
                return;
            }

            // Title, surname and name are stored first, so doctor.FullName is read in the loop
            // below after the typed values are in place.
            doctor.title = titleTextBox.Text.Trim();
            doctor.surname = surnameTextBox.Text.Trim();
            doctor.name = nameTextBox.Text.Trim();

            // Two doctors may not share the same full name, since their logins are made from it.
            foreach (Doctor d in doctors)
            {
                // The entry with the same doctorIndex is the doctor being edited and is skipped;
                // the comparison ignores case, so "abc" clashes with "ABC".
                if (d.doctorIndex != doctor.doctorIndex && String.Compare(d.FullName, doctor.FullName, true) == 0)
                {
                    errorProvider1.SetError(surnameTextBox, "Il nome è già in uso");
                    return;
                }
            }

            doctor.profession = professionTextBox.Text;
            doctor.sexIsFemale = femaleCheckBox.Checked;
            doctor.birthDate = birthDatePicker.Value.Date;
            doctor.birthPlace = birthPlaceTextBox.Text;
            doctor.addressStreet = streetTextBox.Text;
            doctor.addressPostalCode = postalCodeTextBox.Text;
            doctor.addressCity = cityTextBox.Text;
            doctor.addressProvince = provinceTextBox.Text;
            doctor.phone = phoneTextBox.Text;
            doctor.mobile = mobileTextBox.Text;
            doctor.email = emailTextBox.Text;
            doctor.taxID1 = taxID1TextBox.Text;
            doctor.taxID2 = taxID2TextBox.Text;
            doctor.type = (int)typeUpDown.Value;
            doctor.notes = notesTextBox.Text;
            // Setting DialogResult on a modal form closes it; the early returns above leave it
            // open with the error mark shown.
            DialogResult = DialogResult.OK;
        }
    }
}
