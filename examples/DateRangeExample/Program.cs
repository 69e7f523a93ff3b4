// Example for Brividor.ExtendedElleliaControls: a window with the date-range button.
// Choosing an entry prints the range and title it raised. With --auto it chooses every entry by itself.
using System;
using System.Windows.Forms;
using Brividor.ExtendedElleliaControls.Dates;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var form = new Form { Text = "Date range", Width = 300, Height = 200 };
        var button = new DateRangeDropDownButton { Text = "Period", Width = 120, Height = 30, Left = 20, Top = 20 };
        button.DateRangeSelected += (start, end, title) =>
            Console.WriteLine("{0}: {1:yyyy-MM-dd} - {2:yyyy-MM-dd}", title, start, end);
        form.Controls.Add(button);
        if (Array.IndexOf(args, "--auto") >= 0)
            form.Shown += (s, e) =>
            {
                button.PerformClick();
                foreach (ToolStripItem item in button.DropDown.Items) item.PerformClick();
                form.Close();
            };
        Application.Run(form);
    }
}
