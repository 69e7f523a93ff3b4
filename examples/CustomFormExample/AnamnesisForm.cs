// A custom visit form as a form maker writes it for 001: the members of
// VisitCustomFormBaseControl that a derived form must override, and fields of each kind that
// InterfaceHelpers binds, in the column order of the form's table.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brividor.VisitCustomFormsLibrary;

/// <summary>
/// Builds its controls in code and reads and writes one row of EsempioAnamnesi per visit through
/// GetSelectedVisitFields and SaveSelectedVisitFields. It keeps the sketch as image 0 in PNG.
/// </summary>
public class AnamnesisForm : VisitCustomFormBaseControl
{
    // Read by InterfaceHelpers in this order: Notes, Smoker, Cigarettes, Weight, BloodGroup, Allergy
    public readonly Panel panel = new Panel { Dock = DockStyle.Top, Height = 110 };
    public readonly TextBox notes = new TextBox { Left = 90, Top = 5, Width = 300 };
    public readonly CheckBox smoker = new CheckBox { Left = 5, Top = 30, Text = "Fumatore" };
    public readonly NumericUpDown cigarettes = new NumericUpDown { Left = 200, Top = 30, Maximum = 100 };
    public readonly NumericUpDown weight = new NumericUpDown { Left = 90, Top = 55, DecimalPlaces = 1, Maximum = 300 };
    public readonly ComboBox bloodGroup = new ComboBox { Left = 90, Top = 80, DropDownStyle = ComboBoxStyle.DropDownList };
    /// <summary>
    /// DropDown, unlike bloodGroup, accepts typed text, which fits the nvarchar Allergy column.
    /// </summary>
    public readonly ComboBox allergy = new ComboBox { Left = 300, Top = 80, DropDownStyle = ComboBoxStyle.DropDown };
    // Bound one by one: LastCheck, Diabetes + Hypertension, Activity
    public readonly DateTimePicker lastCheck = new DateTimePicker { Dock = DockStyle.Top, ShowCheckBox = true, Format = DateTimePickerFormat.Short };
    public readonly CheckedListBox conditions = new CheckedListBox { Dock = DockStyle.Top, Height = 40 };
    public readonly RadioButton[] activity = { new RadioButton { Text = "Sedentaria", Left = 5, Top = 15 }, new RadioButton { Text = "Moderata", Left = 110, Top = 15 }, new RadioButton { Text = "Sportiva", Left = 215, Top = 15 } };
    // Clicking the sketch draws on it; it is kept through the host's media handlers
    public readonly PictureBox sketch = new PictureBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
    /// <summary>
    /// Set only by DrawOnSketch and cleared when a visit loads, so saving writes the sketch only
    /// after the user drew on it.
    /// </summary>
    bool sketchChanged;

    public AnamnesisForm()
    {
        // Labels add no field: InterfaceHelpers skips them
        panel.Controls.AddRange(new Control[] { new Label { Text = "Note", Left = 5, Top = 8, Width = 80 }, new Label { Text = "Sigarette/giorno", Left = 110, Top = 33, Width = 90 },
            new Label { Text = "Peso (kg)", Left = 5, Top = 58, Width = 80 }, new Label { Text = "Gruppo", Left = 5, Top = 83, Width = 80 }, new Label { Text = "Allergie", Left = 220, Top = 83, Width = 75 } });
        // The six fields follow Notes through Allergy in BaseCreateCommand; the labels added above
        // sit earlier in the collection.
        panel.Controls.AddRange(new Control[] { notes, smoker, cigarettes, weight, bloodGroup, allergy });
        bloodGroup.Items.AddRange(new object[] { "0", "A", "B", "AB" });
        allergy.Items.AddRange(new object[] { "Nessuna", "Pollini", "Penicillina" });
        // Two items for the two bit columns Diabetes and Hypertension, in that order.
        conditions.Items.AddRange(new object[] { "Diabete", "Ipertensione" });
        GroupBox activityBox = new GroupBox { Text = "Attività fisica", Dock = DockStyle.Top, Height = 45 };
        activityBox.Controls.AddRange(activity);
        // Docking runs from the end of the collection, so panel takes the top edge, and lastCheck,
        // conditions and the activity box stack under it. The sketch, listed first, fills the
        // rest.
        Controls.AddRange(new Control[] { sketch, activityBox, conditions, lastCheck, panel });
        sketch.Click += (s, e) => DrawOnSketch();
    }

    public override string FormName { get { return "Anamnesi di esempio"; } }
    public override string Speciality { get { return "Medicina generale"; } }
    public override string FormDescription { get { return "Anamnesi con note, abitudini, esami e schizzo"; } }
    public override string BaseTableName { get { return "EsempioAnamnesi"; } }
    public override Version TableVersion { get { return new Version(1, 1, 0, 0); } }
    public override Version FormVersion { get { return new Version(1, 0, 0, 0); } }
    public override string[] MediaExtensions { get { return new[] { "png" }; } }

    public override string BaseCreateCommand
    {
        get
        {
            return "CREATE TABLE EsempioAnamnesi (VisitID int NOT NULL PRIMARY KEY, Notes nvarchar(200) NULL, Smoker bit NULL, "
                + "Cigarettes int NULL, Weight real NULL, BloodGroup int NULL, Allergy nvarchar(100) NULL, LastCheck datetime NULL, "
                + "Diabetes bit NULL, Hypertension bit NULL, Activity int NULL)";
        }
    }

    // Version 1.0 had no Activity column
    public override string GetBaseUpdateCommand(Version currentVersion)
    {
        // Gives the same ALTER for any currentVersion; after it runs, the table matches the eleven
        // columns of BaseCreateCommand.
        return "ALTER TABLE EsempioAnamnesi ADD Activity int NULL";
    }

    /// <summary>
    /// Short-circuiting calls RegisterLicense only when no licence is registered and no trial
    /// visits remain; a visitID of 0 disables the form without that check.
    /// </summary>
    public override bool SetSelectedVisit(int visitID)
    {
        // The trial: 50 visits with a form row, then the form asks for its licence
        if (visitID == 0 || (!isLicenseRegistered && NumberOfTrialVisitsLeft == 0 && !RegisterLicense()))
        {
            // A disabled form also makes SaveSelectedVisit return false, so nothing is written for
            // a refused visit.
            Enabled = false;
            return false;
        }
        Enabled = true;
        SetFields(GetSelectedVisitFields());
        sketch.Image = LoadImage(0, "png");
        // The image just loaded counts as unchanged and is not saved again.
        sketchChanged = false;
        return true;
    }

    public override bool SaveSelectedVisit()
    {
        if (!Enabled)
            return false;
        List<object> fields = new List<object>();
        GetFields(fields);
        if (sketchChanged && sketch.Image != null)
            SaveImage(sketch.Image, 0);
        return SaveSelectedVisitFields(fields.ToArray());
    }

    protected override void SetFields(object[] fields)
    {
        // Index 0 holds the visit ID that GetFields puts first, so reading starts at 1. If each
        // panel control takes one value and each list item one, Notes to Allergy use 1 to 6,
        // LastCheck 7, Diabetes and Hypertension 8 and 9, and Activity 10.
        int i = 1;
        InterfaceHelpers.SetPanelControlsFields(panel, fields, ref i);
        InterfaceHelpers.SetDateTimeFieldWithCheck(lastCheck, fields[i++]);
        InterfaceHelpers.SetCheckedListBox(conditions, fields, ref i);
        InterfaceHelpers.SetRadioButtonFieldByIndex(activity, fields[i++]);
    }

    protected override void GetFields(List<object> fields)
    {
        // Must mirror SetFields: the visit ID goes first for the VisitID key, then the controls
        // follow in the same order they are read.
        fields.Add(SelectedVisitID);
        InterfaceHelpers.GetPanelControlsFields(panel, fields);
        InterfaceHelpers.GetDateTimeFieldWithCheck(lastCheck, fields);
        InterfaceHelpers.GetCheckedListBox(conditions, fields);
        InterfaceHelpers.GetRadioButtonFieldByIndex(activity, fields);
    }

    public void DrawOnSketch()
    {
        // A 64×48 white image with a 32-pixel red circle at (16, 8), which leaves 16 pixels on
        // either side and 8 above and below, so the circle is centred.
        Bitmap b = new Bitmap(64, 48);
        using (Graphics g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);
            g.FillEllipse(Brushes.Red, 16, 8, 32, 32);
        }
        sketch.Image = b;
        sketchChanged = true;
    }
}
