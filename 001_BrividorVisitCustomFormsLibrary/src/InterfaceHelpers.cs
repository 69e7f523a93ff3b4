using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brividor.VisitCustomFormsLibrary {
	/// <summary>
	/// The class that is collection of universal helper functions for linking controls with row
	/// fields.
	/// </summary>
	public static class InterfaceHelpers {

		/* Table controls helpers */

		/// <summary>
		/// The function that is used to reset all controls tab index based on row.
		/// </summary>
		/// <param name="table">Table that is resetting tab indexies.</param>
		/// <param name="startFrom">Parameter that is specifing from what value
		/// tab index will start.</param>
		/// <returns>Returns new tab index that left from reseting.</returns>
		public static int ResetTableTabIndexesByRow(TableLayoutPanel table, int startFrom) {
			// Counts are read once, so controls added while renumbering do not extend the loops.
			int allRows = table.RowCount, allColumns = table.ColumnCount;
			Control control;

			// Go throw all rows
			for (int row = 0; row < allRows; ++row) {
				// Go throw all columns
				for (int column = 0; column < allColumns; ++column) {
					// A control spanning several cells is returned for each of them, so it ends up
					// with the index of the last cell visited.
					control = table.GetControlFromPosition(column, row);

					// Check if there is control in this cell
					if (control != null) {
						// Indices are consecutive only over occupied cells; empty cells use no
						// number. Starting at 5 with three controls gives 5, 6, 7 and returns 8.
						control.TabIndex = startFrom++;
					}
				}
			}

			// The returned value is the next free index, so several tables can be numbered in a
			// chain.
			return startFrom;
		}

		/// <summary>
		/// The function that is used to reset all controls tab index based on column.
		/// </summary>
		/// <param name="table">Table that is resetting tab indexies.</param>
		/// <param name="startFrom">Parameter that is specifing from what value
		/// tab index will start.</param>
		/// <returns>Returns new tab index that left from reseting.</returns>
		public static int ResetTableTabIndexesByColumn(TableLayoutPanel table, int startFrom) {
			int allRows = table.RowCount, allColumns = table.ColumnCount;
			Control control;

			// Go throw all columns
			for (int column = 0; column < allColumns; ++column) {
				// Go throw all rows
				for (int row = 0; row < allRows; ++row) {
					// Column-major order: every row of column 0 is visited before column 1.
					control = table.GetControlFromPosition(column, row);

					// Check if there is control in this cell
					if (control != null) {
						// Starting at 0 in a 2x2 table full of controls, the first column gets 0
						// and 1, the second 2 and 3.
						control.TabIndex = startFrom++;
					}
				}
			}

			return startFrom;
		}

		/* Basic controls helpers */

		/// <summary>
		/// The function that is used to set DateTimePicker field.
		/// </summary>
		/// <param name="dateTimePicker">DateTimePicker that is accepting field.</param>
		/// <param name="dateTime">DateTime field.</param>
		public static void SetDateTimeField(DateTimePicker dateTimePicker, object dateTime) {
			if (dateTime != null) {
				// A non-null value must be a boxed DateTime; a value outside MinDate..MaxDate
				// throws from the picker.
				dateTimePicker.Value = (DateTime)dateTime;
			} else {
				// MinDate is the marker for no date, read back as null by GetDateTimeField.
				dateTimePicker.Value = dateTimePicker.MinDate;
			}
		}

		/// <summary>
		/// The function that is used to get DateTimePicker field.
		/// </summary>
		/// <param name="dateTimePicker">DateTimePicker that is returning field.</param>
		/// <param name="fields">List of old fields with adding new one on the end.</param>
		public static void GetDateTimeField(DateTimePicker dateTimePicker, List<object> fields) {
			// MinDate stands for an empty date, so a real date equal to MinDate reads back as
			// null; this pairs with SetDateTimeField writing MinDate for null.
			if (dateTimePicker.Value == dateTimePicker.MinDate) fields.Add(null);
			else fields.Add(dateTimePicker.Value);
		}

		/// <summary>
		/// The function that is used to set CheckedDateTimePicker field.
		/// </summary>
		/// <param name="dateTimePicker">DateTimePicker that is accepting field.</param>
		/// <param name="dateTime">DateTime field.</param>
		public static void SetDateTimeFieldWithCheck(DateTimePicker dateTimePicker, object dateTime) {
			if (dateTime != null) {
				dateTimePicker.Value = (DateTime)dateTime;
				// Checked is set after Value so the shown date and the check state agree.
				dateTimePicker.Checked = true;
			} else {
				dateTimePicker.Value = dateTimePicker.MinDate;
				dateTimePicker.Checked = false;
			}
		}

		/// <summary>
		/// The function that is used to get CheckedDateTimePicker field.
		/// </summary>
		/// <param name="dateTimePicker">DateTimePicker that is returning field.</param>
		/// <param name="fields">List of old fields with adding new one on the end.</param>
		public static void GetDateTimeFieldWithCheck(DateTimePicker dateTimePicker, List<object> fields) {
			// An unchecked picker reads as null whatever date it shows, and so does one left at
			// MinDate even while checked.
			if (dateTimePicker.Value == dateTimePicker.MinDate || !dateTimePicker.Checked) fields.Add(null);
			else fields.Add(dateTimePicker.Value);
		}

		/// <summary>
		/// The function that is used to set CheckBox field.
		/// </summary>
		/// <param name="checkBox">CheckBox that is accepting field.</param>
		/// <param name="field">Field.</param>
		public static void SetCheckBoxField(CheckBox checkBox, object field) {
			// A non-null field must be a boxed bool, or the cast throws.
			if (field != null && (bool)field) checkBox.Checked = true;
			else checkBox.Checked = false;
		}

		/// <summary>
		/// The function that is used to set CheckBox field with inverting value.
		/// </summary>
		/// <param name="checkBox">CheckBox that is accepting field.</param>
		/// <param name="field">Field.</param>
		public static void SetCheckBoxFieldInverted(CheckBox checkBox, object field) {
			// Inverted: a null or false field leaves the box checked, a true field clears it.
			if (field != null && (bool)field) checkBox.Checked = false;
			else checkBox.Checked = true;
		}

		/// <summary>
		/// The function that is used to get CheckBox field.
		/// </summary>
		/// <param name="checkBox">CheckBox that is returning field.</param>
		/// <param name="fields">List of old fields with adding new one on the end.</param>
		public static void GetCheckBoxField(CheckBox checkBox, List<object> fields) {
			fields.Add(checkBox.Checked);
		}

		/// <summary>
		/// The function that is used to set RadioButton field.
		/// </summary>
		/// <param name="radioButton">RadioButton that is accepting field.</param>
		/// <param name="field">Field.</param>
		public static void SetRadioButtonField(RadioButton radioButton, object field) {
			if (field != null && (bool)field) radioButton.Checked = true;
			else radioButton.Checked = false;
		}

		/// <summary>
		/// The function that is used to get RadioButton field.
		/// </summary>
		/// <param name="radioButton">RadioButton that is returning field.</param>
		/// <param name="fields">List of old fields with adding new one on the end.</param>
		public static void GetRadioButtonField(RadioButton radioButton, List<object> fields) {
			fields.Add(radioButton.Checked);
		}

		/// <summary>
		/// The function that is used to set an array of RadioButton field
		/// based on index.
		/// </summary>
		/// <param name="radioButtons">Array of RadioButtons that is accepting field.</param>
		/// <param name="field">Field that is specifing what to check.</param>
		public static void SetRadioButtonFieldByIndex(RadioButton[] radioButtons, object field) {
			// -1 matches no index, so a null field leaves every button unchecked.
			int check = -1;

			if (field != null) {
				// An index outside 0..Length-1 also leaves all buttons unchecked rather than
				// failing.
				check = (int)field;
			}

			for (int i = 0; i < radioButtons.Length; ++i) {
				// Assigning every button, not just the chosen one, also clears buttons that are
				// not in one shared container.
				radioButtons[i].Checked = (i == check);
			}
		}

		/// <summary>
		/// The function that is used to get an array of RadioButton field
		/// based on index.
		/// </summary>
		/// <param name="radioButtons">Array of RadioButtons that is returning field.</param>
		/// <param name="fields">List of fields that is returning radio button field
		/// as index.</param>
		public static void GetRadioButtonFieldByIndex(RadioButton[] radioButtons, List<object> fields) {
			// -1 is stored when no button is checked; with several checked, the lowest index wins.
			int index = -1;

			for (int i = 0; i < radioButtons.Length; ++i) {
				if (radioButtons[i].Checked) {
					index = i;
					break;
				}
			}

			fields.Add(index);
		}

		/// <summary>
		/// The function that is used to set TextBox field.
		/// </summary>
		/// <param name="textBox">TextBox that is accepting field.</param>
		/// <param name="field">Field.</param>
		public static void SetTextField(TextBox textBox, object field) {
			// Null becomes an empty string, so it reads back as "" rather than null.
			if (field != null) textBox.Text = (string)field;
			else textBox.Text = "";
		}

		/// <summary>
		/// The function that is used to get TextBox field.
		/// </summary>
		/// <param name="textBox">TextBox that is returning field.</param>
		/// <param name="fields">List of fields that is returning text as field.</param>
		public static void GetTextField(TextBox textBox, List<object> fields) {
			fields.Add(textBox.Text);
		}

		/// <summary>
		/// The function that is used to get string from object.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <returns>Returns string if it is correct or null.</returns>
		public static string GetString(object obj) {
			// A non-string object throws InvalidCastException instead of giving null.
			if (obj == null) return null;
			return (string)obj;
		}

		/// <summary>
		/// The function that is used to set TextBox with checking check box.
		/// If object will be null - check box will be unchecked and text box
		/// will be without any text.
		/// </summary>
		/// <param name="textBox">TextBox that is accepting field.</param>
		/// <param name="checkBox">CheckBox that will be checked if text is exist.</param>
		/// <param name="field">Field.</param>
		public static void SetTextBoxAndCheckBoxField(TextBox textBox, CheckBox checkBox, object field) {
			if (field != null) {
				checkBox.Checked = true;
				// Any non-null string, even empty, checks the box, so an empty string and null
				// stay distinct.
				textBox.Text = (string)field;
			} else {
				checkBox.Checked = false;
				textBox.Text = "";
			}
		}

		/// <summary>
		/// The function that is used to get TextBox with checking check box.
		/// </summary>
		/// <param name="textBox">TextBox that is returning field.</param>
		/// <param name="checkBox">CheckBox that is specifing about text existence.</param>
		/// <param name="fields">List of fields that is returning null or text
		/// if check box is checked.</param>
		public static void GetTextBoxAndCheckBoxField(TextBox textBox, CheckBox checkBox, List<object> fields) {
			// The text is returned only while the box is checked; otherwise null, whatever is
			// typed.
			if (checkBox.Checked) fields.Add(textBox.Text);
			else fields.Add(null);
		}

		/// <summary>
		/// The function that is used to set CheckedListBox field.
		/// </summary>
		/// <param name="checkedListBox">CheckedListBox that is accepting fields.</param>
		/// <param name="fields">Array of all fields.</param>
		/// <param name="fieldIndex">Current field index.</param>
		public static void SetCheckedListBox(CheckedListBox checkedListBox, object[] fields, ref int fieldIndex) {
			// Consumes one field per list item, in item order, and leaves fieldIndex just past the
			// last one; the record must hold exactly Items.Count values here, matching
			// GetCheckedListBox.
			for (int i = 0; i < checkedListBox.Items.Count; ++i) {
				if (fields[fieldIndex] == null) checkedListBox.SetItemChecked(i, false);
				else checkedListBox.SetItemChecked(i, (bool)fields[fieldIndex]);
				++fieldIndex;
			}
		}

		/// <summary>
		/// The function that is used to get CheckedListBox field.
		/// </summary>
		/// <param name="checkedListBox">CheckedListBox that is returning fields.</param>
		/// <param name="fields">List of all fields.</param>
		public static void GetCheckedListBox(CheckedListBox checkedListBox, List<object> fields) {
			for (int i = 0; i < checkedListBox.Items.Count; ++i) {
				fields.Add(checkedListBox.GetItemChecked(i));
			}
		}

		/// <summary>
		/// The function that is used to set ComboBox field with index.
		/// </summary>
		/// <param name="comboBox">ComboBox that is accepting index field.</param>
		/// <param name="field">Field.</param>
		public static void SetComboBoxFieldIndex(ComboBox comboBox, object field) {
			// -1 clears the selection; an index beyond the item count throws from the ComboBox.
			if (field == null) comboBox.SelectedIndex = -1;
			else comboBox.SelectedIndex = (int)field;
		}

		/// <summary>
		/// The function that is used to get ComboBox field with index.
		/// </summary>
		/// <param name="comboBox">ComboBox that is returning index field.</param>
		/// <param name="fields">List of fields that is returning index as field.</param>
		public static void GetComboBoxFieldIndex(ComboBox comboBox, List<object> fields) {
			fields.Add(comboBox.SelectedIndex);
		}

		/// <summary>
		/// The function that is used to set ComboBox field with text.
		/// </summary>
		/// <param name="comboBox">ComboBox that is accepting text field.</param>
		/// <param name="field">Field.</param>
		public static void SetComboBoxFieldText(ComboBox comboBox, object field) {
			// Null writes an empty text, which reads back as "", not null.
			if (field == null) comboBox.Text = "";
			else comboBox.Text = (string)field;
		}

		/// <summary>
		/// The function that is used to get ComboBox field with text.
		/// </summary>
		/// <param name="comboBox">ComboBox that is returning text field.</param>
		/// <param name="fields">List of fields that is returning text as field.</param>
		public static void GetComboBoxFieldText(ComboBox comboBox, List<object> fields) {
			fields.Add(comboBox.Text);
		}

		/// <summary>
		/// The function that is used to set NumericUpDown field.
		/// </summary>
		/// <param name="upDown">NumericUpDown that is accepting field.</param>
		/// <param name="field">Field.</param>
		public static void SetNumericUpDownField(NumericUpDown upDown, object field) {
			// Errors are shown in a message box and swallowed, so a bad value leaves the previous
			// control value and the field index still moves on.
			try {
				// Null maps to 0; if 0 lies outside Minimum..Maximum the assignment throws and
				// lands in the catch.
				if (field == null) upDown.Value = 0;
				else upDown.Value = (int)field;
			} catch (Exception ex) {
				MessageBox.Show("Control: " + upDown.Name + "\r\nValue: " + field + "\r\nType: " + (field != null ? field.GetType().FullName : "null") + "\r\nError: " + ex.Message, "SetInt");
			}
		}

		/// <summary>
		/// The function that is used to set NumericUpDown float field.
		/// </summary>
		/// <param name="upDown">NumericUpDown that is accepting field.</param>
		/// <param name="field">Field.</param>
		public static void SetNumericUpDownFieldFloat(NumericUpDown upDown, object field) {
			try {
				if (field == null) upDown.Value = 0;
				else {
					// Only double, float and decimal are applied; any other non-null type is
					// silently ignored and the control keeps its value.
					if (field is double) upDown.Value = (decimal)(double)field;
					else if (field is float) upDown.Value = (decimal)(float)field;
					else if (field is decimal) upDown.Value = (decimal)field;
				}
			} catch (Exception ex) {
				MessageBox.Show("Control: " + upDown.Name + "\r\nValue: " + field + "\r\nError: " + ex.Message, "SetFloat");
			}
		}

		/// <summary>
		/// The function that is used to get NumericUpDown field.
		/// </summary>
		/// <param name="upDown">NumericUpDown that is returning field.</param>
		/// <param name="fields">List of fields that is returning field.</param>
		public static void GetNumericUpDownField(NumericUpDown upDown, List<object> fields) {
			// The cast truncates toward zero, e.g. 2.7 becomes 2.
			fields.Add((int)upDown.Value);
		}

		/// <summary>
		/// The function that is used to get NumericUpDown float field.
		/// </summary>
		/// <param name="upDown">NumericUpDown that is returning field.</param>
		/// <param name="fields">List of fields that is returning field.</param>
		public static void GetNumericUpDownFieldFloat(NumericUpDown upDown, List<object> fields) {
			// Converting decimal to float can lose digits past about seven significant figures.
			fields.Add((float)upDown.Value);
		}

		/* Container controls helpers */

		/* Table */

		/// <summary>
		/// The function that is used to get TableLayoutPanel controls field
		/// sorted by rows.
		/// </summary>
		/// <param name="table">TableLayoutPanel that is returning fields.</param>
		/// <param name="fields">List of all fields.</param>
		public static void GetTableLayoutPanelByRow(TableLayoutPanel table, List<object> fields) {
			// Row-major: fields are added left to right, then top to bottom; the set method must
			// use the same order.
			for (int row = 0; row < table.RowCount; ++row) {
				for (int column = 0; column < table.ColumnCount; ++column) {
					Control cellControl = table.GetControlFromPosition(column, row);

					if (cellControl == null) {
						continue;
					}

					TableLayoutPanelCellPosition position = table.GetPositionFromControl(cellControl);

					// GetControlFromPosition also returns a control that spans into this cell from
					// another one; only its own top-left cell is read, so a spanned control adds
					// one field, not one per covered cell.
					if (position.Row != row || position.Column != column) {
						continue;
					}

					GetControlField(fields, cellControl);
				}
			}
		}

		/// <summary>
		/// The function that is used to set TableLayoutPanel controls fields
		/// sorted by row.
		/// </summary>
		/// <param name="table">TableLayoutPanel that is accepting fields.</param>
		/// <param name="fields">Array of all fields.</param>
		/// <param name="fieldIndex">Current field index.</param>
		public static void SetTableLayoutPanelByRow(TableLayoutPanel table, object[] fields, ref int fieldIndex) {
			for (int row = 0; row < table.RowCount; ++row) {
				for (int column = 0; column < table.ColumnCount; ++column) {
					Control cellControl = table.GetControlFromPosition(column, row);

					if (cellControl == null) {
						continue;
					}

					TableLayoutPanelCellPosition position = table.GetPositionFromControl(cellControl);

					// Same span rule as the get side: a spanned control must consume exactly one
					// field here too, or every later field would shift and the set/get order would
					// no longer match.
					if (position.Row != row || position.Column != column) {
						continue;
					}

					fieldIndex = SetControlField(fields, fieldIndex, cellControl);
				}
			}
		}

		/// <summary>
		/// The function that is used to get TableLayoutPanel controls field
		/// sorted by columns.
		/// </summary>
		/// <param name="table">TableLayoutPanel that is returning fields.</param>
		/// <param name="fields">List of all fields.</param>
		public static void GetTableLayoutPanelByColumn(TableLayoutPanel table, List<object> fields) {
			// Column-major order must match SetTableLayoutPanelByColumn for the record to
			// round-trip.
			for (int column = 0; column < table.ColumnCount; ++column) {
				for (int row = 0; row < table.RowCount; ++row) {
					Control cellControl = table.GetControlFromPosition(column, row);

					if (cellControl == null) {
						continue;
					}

					TableLayoutPanelCellPosition position = table.GetPositionFromControl(cellControl);

					if (position.Row != row || position.Column != column) {
						continue;
					}

					GetControlField(fields, cellControl);
				}
			}
		}

		/// <summary>
		/// The function that is used to set TableLayoutPanel controls fields
		/// sorted by column.
		/// </summary>
		/// <param name="table">TableLayoutPanel that is accepting fields.</param>
		/// <param name="fields">Array of all fields.</param>
		/// <param name="fieldIndex">Current field index.</param>
		public static void SetTableLayoutPanelByColumn(TableLayoutPanel table, object[] fields, ref int fieldIndex) {
			for (int column = 0; column < table.ColumnCount; ++column) {
				for (int row = 0; row < table.RowCount; ++row) {
					Control cellControl = table.GetControlFromPosition(column, row);

					if (cellControl == null) {
						continue;
					}

					TableLayoutPanelCellPosition position = table.GetPositionFromControl(cellControl);

					if (position.Row != row || position.Column != column) {
						continue;
					}

					fieldIndex = SetControlField(fields, fieldIndex, cellControl);
				}
			}
		}

		/* Panel */

		/// <summary>
		/// The function that is used to get Panel fields.
		/// </summary>
		/// <param name="panel">Panel that is returning fields.</param>
		/// <param name="fields">List of all fields.</param>
		public static void GetPanelControlsFields(Panel panel, List<object> fields) {
			// Order follows the Controls collection, i.e. the z-order, not the screen position.
			foreach (Control control in panel.Controls) {
				GetControlField(fields, control);
			}
		}

		/// <summary>
		/// The function that is used to set Panel fields.
		/// </summary>
		/// <param name="panel">Panel that is accepting fields.</param>
		/// <param name="fields">Array of all fields.</param>
		/// <param name="fieldIndex">Current field index.</param>
		public static void SetPanelControlsFields(Panel panel, object[] fields, ref int fieldIndex) {
			// Uses the same Controls order as GetPanelControlsFields, so reordering children in
			// the designer reorders the record's fields.
			foreach (Control control in panel.Controls) {
				fieldIndex = SetControlField(fields, fieldIndex, control);
			}
		}

		/// <summary>
		/// The function that is used to get Control field automatically.
		/// </summary>
		/// <param name="fields">List of fields.</param>
		/// <param name="control">Control that is returning field.</param>
		private static void GetControlField(List<object> fields, Control control) {
			// Controls of types not listed here (labels, buttons) add no field, which keeps the
			// field list free of layout-only controls.
			if (control != null) {
				if (control is TextBox) GetTextField((TextBox)control, fields);
				else if (control is CheckBox) GetCheckBoxField((CheckBox)control, fields);
				else if (control is RadioButton) GetRadioButtonField((RadioButton)control, fields);
				else if (control is NumericUpDown) {
					var upDown = (NumericUpDown)control;

					// DecimalPlaces decides the stored type: 0 gives an int, anything else a
					// float, so a control changed in the designer changes the record's field type.
					if (upDown.DecimalPlaces == 0) GetNumericUpDownField(upDown, fields);
					else GetNumericUpDownFieldFloat(upDown, fields);
				} else if (control is ComboBox) {
					// A DropDownList can only hold list items, so its value is stored as the
					// selected index; other styles allow free text and store the text.
					if (((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDownList) GetComboBoxFieldIndex((ComboBox)control, fields);
					else GetComboBoxFieldText((ComboBox)control, fields);
				} else if (control is Panel) GetPanelControlsFields((Panel)control, fields);
			}
		}

		/// <summary>
		/// The function that is used to set Control field automatically.
		/// </summary>
		/// <param name="fields">List of fields.</param>
		/// <param name="fieldIndex">Current field index.</param>
		/// <param name="control">Control that is accepting field.</param>
		/// <returns>Returns field index that left from setting all controls fields.</returns>
		private static int SetControlField(object[] fields, int fieldIndex, Control control) {
			// Set and get must visit controls in the same order and consume the same number of
			// fields; this method mirrors GetControlField branch by branch, so a type added to one
			// must be added to the other.
			if (control != null) {
				if (control is TextBox) SetTextField((TextBox)control, fields[fieldIndex++]);
				else if (control is CheckBox) SetCheckBoxField((CheckBox)control, fields[fieldIndex++]);
				else if (control is RadioButton) SetRadioButtonField((RadioButton)control, fields[fieldIndex++]);
				else if (control is NumericUpDown) {
					var upDown = (NumericUpDown)control;

					if (upDown.DecimalPlaces == 0) SetNumericUpDownField(upDown, fields[fieldIndex++]);
					else SetNumericUpDownFieldFloat(upDown, fields[fieldIndex++]);
				} else if (control is ComboBox) {
					if (((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDownList) {
						SetComboBoxFieldIndex((ComboBox)control, fields[fieldIndex++]);
					} else {
						SetComboBoxFieldText((ComboBox)control, fields[fieldIndex++]);
					}
				} else if (control is Panel) SetPanelControlsFields((Panel)control, fields, ref fieldIndex);
			}

			return fieldIndex;
		}
	}
}
