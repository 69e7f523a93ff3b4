/*
 * Tests the library helpers that need no window. These cover gzip to bytes and to files, packing a
 * folder tree into one byte array and unpacking it elsewhere, and refusing an entry whose path
 * leaves the target. They also cover round trips of the dictionary through XML and the column
 * state through binary serialization, plus shell folders, key state, clock painting and secondary
 * colours. A second class in the "UI" collection reaches the splash screen's private static field
 * by reflection, and closes a text input dialog from its Shown event. Every test that writes files
 * gets its own new folder under the temp path from NewFolder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Brividor.VelriTra;
using Brividor.VelriTra.Drawing;
using Brividor.VelriTra.FileSystem;
using Brividor.VelriTra.Serialization;
using Xunit;

namespace DoctorsOffice.Tests.Libraries
{
    public class VelriTraTests
    {
        static string NewFolder()
        {
            // The GUID in "N" form is 32 hex digits with no hyphens, so each call gives a folder
            // name of its own.
            string path = Path.Combine(Path.GetTempPath(), "velritra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        [Fact]
        public void GZipRoundTrip()
        {
            // Five thousand repeated letters compress well, so the packed size must be smaller;
            // the short tail checks that the end of the data survives.
            byte[] data = Encoding.UTF8.GetBytes(new string('a', 5000) + "fine");
            byte[] packed = GZipHelper.GzipCompress(data);
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, GZipHelper.GZipDecompress(packed));
            // The overload with the extra arguments 7 and 3 must return the same bytes for this
            // input.
            Assert.Equal(data, GZipHelper.GZipDecompress(packed, 7, 3));

            string file = Path.Combine(NewFolder(), "data.gz");
            Assert.True(GZipHelper.GzipCompressToFile(data, file));
            Assert.Equal(data, GZipHelper.GZipDecompress(File.ReadAllBytes(file)));
            // Written over a longer file, the file holds the new data alone
            File.WriteAllBytes(file, new byte[1000]);
            Assert.True(GZipHelper.GzipCompressToFile(data, file));
            // Byte-for-byte equality with a fresh compression means no bytes of the old 1000-byte
            // file may remain after the write.
            Assert.Equal(GZipHelper.GzipCompress(data), File.ReadAllBytes(file));
        }

        [Fact]
        public void PackFolderAndUnpackItElsewhere()
        {
            string source = NewFolder();
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "first");
            File.WriteAllBytes(Path.Combine(source, "sub", "b.bin"), new byte[] { 1, 2, 3 });

            string target = NewFolder();
            // The packed array goes straight into UnpackFolder, which must rebuild the "sub"
            // folder as well as both files.
            Assert.True(GZipHelper.UnpackFolder(GZipHelper.PackFolder(source), target));
            Assert.Equal("first", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(target, "sub", "b.bin")));
        }

        [Fact]
        public void UnpackFolderRefusesAPathOutsideItsTarget()
        {
            var table = new MemoryStream();
            // The table as BinaryWriter writes it: the int 1, the path with a one-byte length
            // prefix, and the int 2, which matches the two data bytes added below. That is 4 + 15
            // + 4 = 23 bytes.
            var writer = new BinaryWriter(table);
            writer.Write(1);
            writer.Write("../escaped.txt");
            writer.Write(2);
            writer.Flush();
            // The table's length goes first as a 4-byte int in the machine's byte order, then the
            // table, then the file data.
            var packed = new List<byte>(BitConverter.GetBytes((int)table.Length));
            packed.AddRange(table.ToArray());
            packed.AddRange(new byte[] { 65, 66 });

            // The target sits one level inside a new folder, so "../escaped.txt" would land in
            // that folder, where the last assert looks.
            string target = Path.Combine(NewFolder(), "inner");
            Directory.CreateDirectory(target);
            Assert.False(GZipHelper.UnpackFolder(packed.ToArray(), target));
            Assert.False(File.Exists(Path.Combine(target, "..", "escaped.txt")));
        }

        [Fact]
        public void DictionaryAndColumnsStateSurviveSerialization()
        {
            var dictionary = new SerializableDictionary<string, int> { { "uno", 1 }, { "due", 2 } };
            var serializer = new XmlSerializer(typeof(SerializableDictionary<string, int>));
            var text = new StringWriter();
            serializer.Serialize(text, dictionary);
            var back = (SerializableDictionary<string, int>)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal(2, back["due"]);
            Assert.Equal(2, back.Count);
            // An element with no children must deserialize to an empty dictionary rather than
            // fail.
            var empty = (SerializableDictionary<string, int>)serializer.Deserialize(new StringReader("<dictionary/>"));
            Assert.Empty(empty);

            var state = new ColumnsState { Order = new List<int> { 2, 0, 1 }, Widths = new List<int> { 80, 120, 40 } };
            var stream = new MemoryStream();
            // BinaryFormatter needs ColumnsState to be serializable; the round trip must keep both
            // lists in order.
            new BinaryFormatter().Serialize(stream, state);
            stream.Position = 0;
            var stateBack = (ColumnsState)new BinaryFormatter().Deserialize(stream);
            Assert.Equal(state.Order, stateBack.Order);
            Assert.Equal(state.Widths, stateBack.Widths);
        }

        // The shell folders and key state come through the native stand-in
        [Fact]
        public void CommonFoldersAndKeyboardState()
        {
            Assert.True(Directory.Exists(CommonFolders.CommonDesktopForAllUsers));
            // The programs folder must lie under the start menu folder, so its path starts with
            // the other path.
            Assert.StartsWith(CommonFolders.CommonStartMenuForAllUsers, CommonFolders.CommonStartMenuProgramsForAllUsers);
            Assert.False(KeyboardHelper.IsKeyPressed(Keys.ShiftKey));
            // Shift held down on the display (xvfb-run's) through XTEST
            System.Diagnostics.Process.Start("xdotool", "keydown shift").WaitForExit();
            try
            {
                Assert.True(KeyboardHelper.IsKeyPressed(Keys.ShiftKey));
                Assert.False(KeyboardHelper.IsKeyPressed(Keys.ControlKey));
            }
            finally
            {
                // The release sits in finally so that Shift is not left held on the display for
                // later tests when an assert fails.
                System.Diagnostics.Process.Start("xdotool", "keyup shift").WaitForExit();
            }
            Assert.False(KeyboardHelper.IsKeyPressed(Keys.ShiftKey));
        }

        [Fact]
        public void ClockAndBrushes()
        {
            // At the origin and away from it, the face and the hands land in paintRect
            foreach (int x in new[] { 0, 100 })
            using (var bitmap = new Bitmap(200, 100))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Blue);
                PaintHelper.PaintAnalogClock(new TimeSpan(3, 0, 0), new RectangleF(x, 0, 100, 100), g);
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(x + 30, 50).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(x + 70, 50).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(x + 1, 1).ToArgb());
            }
            // A shade darker, or lighter for a nearly black colour: neither black nor white
            Color light = Color.FromArgb(200, 100, 150, 200), dark = Color.FromArgb(10, 10, 10);
            // The light colour's alpha of 200 must be kept; the near-black colour must come back
            // lighter but still no brighter than 0.2.
            Color darker = BrushesHelper.CreateSecondaryColour(light), lighter = BrushesHelper.CreateSecondaryColour(dark);
            Assert.InRange(darker.GetBrightness(), 0.2f, light.GetBrightness() - 0.01f);
            Assert.Equal(200, darker.A);
            Assert.InRange(lighter.GetBrightness(), dark.GetBrightness() + 0.01f, 0.2f);
            // With null as the first argument the helper returns a plain solid brush.
            Assert.IsType<SolidBrush>(BrushesHelper.CreateBrush(null, Color.Red, Color.Blue));
        }
    }

    [Collection("UI")]
    public class VelriTraWindowTests
    {
        [Fact]
        public void SplashShowsStatusAndCloses()
        {
            FieldInfo current = typeof(SplashScreen).GetField("staticSplashScreen", BindingFlags.NonPublic | BindingFlags.Static);
            SplashScreen.StartSplashScreen(true, false, false, false);
            SplashScreen.StatusText = "Caricamento";
            SplashScreen.Progress = 500;
            // The status and progress are checked only after this pause; the test relies on them
            // being applied within 500 ms.
            Thread.Sleep(500);
            var splash = (SplashScreen)current.GetValue(null);
            Assert.NotNull(splash);
            var label = (Label)typeof(SplashScreen).GetField("statusLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(splash);
            Assert.Equal("Caricamento", label.Text);
            // Closing with true must return with the static field already cleared and the form
            // disposed.
            SplashScreen.CloseForm(true);
            Assert.Null(current.GetValue(null));
            Assert.True(splash.IsDisposed);

            // Closed without waiting, it still fades out and closes
            SplashScreen.StartSplashScreen(false, false, true, false);
            Thread.Sleep(400);
            splash = (SplashScreen)current.GetValue(null);
            SplashScreen.CloseForm(false);
            // Closing with false returns before the fade ends, so the test polls up to 50 times at
            // 100 ms, five seconds in all, for disposal.
            for (int i = 0; i < 50 && !splash.IsDisposed; i++)
                Thread.Sleep(100);
            Assert.True(splash.IsDisposed);
        }

        [Fact]
        public void TextInputDialogReturnsTheTypedText()
        {
            using (var dialog = new SimpleTextInputDialog("Titolo", "Sottotitolo"))
            {
                dialog.TextInput = "Rossi";
                // Clicking the accept button in Shown closes the dialog with OK; TextInput, set
                // before showing, must survive unchanged.
                dialog.Shown += (s, e) => dialog.AcceptButton.PerformClick();
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal("Titolo", dialog.Text);
                Assert.Equal("Rossi", dialog.TextInput);
            }
        }
    }
}
