// Example for Brividor.VelriTra: splash screen with status and progress,
// the text input dialog, GZip, folder packing, serialization round trips and the common folders.
// With --auto the dialog answers itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Brividor.VelriTra;
using Brividor.VelriTra.FileSystem;
using Brividor.VelriTra.Serialization;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // --auto may stand anywhere among the arguments.
        bool auto = Array.IndexOf(args, "--auto") >= 0;

        SplashScreen.StartSplashScreen(true, true, true);
        for (int i = 1; i <= 5; i++)
        {
            SplashScreen.StatusText = "Loading step " + i;
            // Steps 1 to 5 set 200, 400, 600, 800 and 1000.
            SplashScreen.Progress = i * 200;
            // 400 ms a step keeps the splash up about two seconds before CloseForm.
            Thread.Sleep(400);
        }
        SplashScreen.CloseForm();
        Console.WriteLine("Splash screen closed");

        using (var dialog = new SimpleTextInputDialog("Patient", "Surname of the patient", "Search"))
        {
            // Preset, so the printed result shows this text if it is accepted unchanged.
            dialog.TextInput = "Rossi";
            // With --auto the accept button is clicked as soon as the dialog appears, in place of
            // a user.
            if (auto) dialog.Shown += (s, e) => dialog.AcceptButton.PerformClick();
            Console.WriteLine("Dialog: {0} \"{1}\"", dialog.ShowDialog(), dialog.TextInput);
        }

        // Twelve "ciao" and eleven spaces: 59 bytes of UTF-8.
        byte[] text = Encoding.UTF8.GetBytes("ciao ciao ciao ciao ciao ciao ciao ciao ciao ciao ciao ciao");
        byte[] packed = GZipHelper.GzipCompress(text);
        Console.WriteLine("GZip: {0} -> {1} bytes, back: {2}", text.Length, packed.Length, Encoding.UTF8.GetString(GZipHelper.GZipDecompress(packed)));

        // The temp folder is reused across runs: CreateDirectory leaves an existing one as it is
        // and WriteAllText overwrites the note.
        string folder = Path.Combine(Path.GetTempPath(), "velritra-example");
        Directory.CreateDirectory(Path.Combine(folder, "sub"));
        File.WriteAllText(Path.Combine(folder, "sub", "note.txt"), "referto");
        // A sibling folder named after the source plus "-unpacked".
        string target = folder + "-unpacked";
        bool ok = GZipHelper.UnpackFolder(GZipHelper.PackFolder(folder), target);
        // ReadAllText throws if the unpack did not produce sub/note.txt.
        Console.WriteLine("Folder unpacked: {0}, {1}", ok, File.ReadAllText(Path.Combine(target, "sub", "note.txt")));

        var dictionary = new SerializableDictionary<string, int> { { "visits", 12 }, { "bills", 3 } };
        // GetType gives the closed generic type, so the same serializer can read the XML back.
        var serializer = new XmlSerializer(dictionary.GetType());
        var xml = new StringWriter();
        serializer.Serialize(xml, dictionary);
        // The XML goes through a string and back, and the printed values come from the new
        // instance.
        var back = (SerializableDictionary<string, int>)serializer.Deserialize(new StringReader(xml.ToString()));
        Console.WriteLine("Dictionary back: visits={0}, bills={1}", back["visits"], back["bills"]);

        var columns = new ColumnsState { Order = new List<int> { 1, 0 }, Widths = new List<int> { 100, 60 } };
        var columnsSerializer = new XmlSerializer(typeof(ColumnsState));
        var columnsXml = new StringWriter();
        columnsSerializer.Serialize(columnsXml, columns);
        // Order and widths round-trip the same way through XML text.
        var columnsBack = (ColumnsState)columnsSerializer.Deserialize(new StringReader(columnsXml.ToString()));
        Console.WriteLine("Columns back: order {0}, widths {1}", string.Join(" ", columnsBack.Order), string.Join(" ", columnsBack.Widths));

        Console.WriteLine("Common start menu: " + CommonFolders.CommonStartMenuForAllUsers);
        Console.WriteLine("Common programs: " + CommonFolders.CommonStartMenuProgramsForAllUsers);
        Console.WriteLine("Common desktop: " + CommonFolders.CommonDesktopForAllUsers);
        // Reports the Shift state only at the moment of this call.
        Console.WriteLine("Shift pressed: " + KeyboardHelper.IsKeyPressed(Keys.ShiftKey));
    }
}
