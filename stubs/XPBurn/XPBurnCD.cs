// Stand-in for the XPBurn CD burner component (XPBurn.XPBurnCD over Windows' IMAPI recorder).
// No recorder here: the "disc" is a folder. XPBURN_DISC_FOLDER names it (default: <temp>/XPBurnDisc);
// the disc counts as inserted and writable while that folder exists. XPBURN_DISC_KB gives the disc's
// size in KB (default 716800, a 700 MB CD). Burning copies the added files into the folder, keeping
// their paths on disc, and reports progress and completion through the same events as the real one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace XPBurn
{
    public delegate void NotifyCDProgress(int nCompletedSteps, int nTotalSteps);
    public delegate void NotifyCompletionStatus(uint status);
    public delegate void NotifyEstimatedTime(int nEstimatedSeconds);
    public delegate void NotifyPnPActivity();

    public struct Media
    {
        public bool isBlank;
        public bool isReadWrite;
        public bool isWritable;
        public bool isUsable;
    }

    public class XPBurnCD
    {
        private const int BlockSize = 64 * 1024;
        private readonly List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
        private readonly SynchronizationContext context;
        private readonly Timer watcher;
        private bool discPresent;
        private bool isBurning;

        public event NotifyCDProgress AddProgress;
        public event NotifyCDProgress BlockProgress;
        public event NotifyCompletionStatus BurnComplete;
        public event NotifyEstimatedTime ClosingDisc;
        public event NotifyEstimatedTime PreparingBurn;
        public event NotifyPnPActivity RecorderChange;

        public XPBurnCD()
        {
            // Events reach the creator's thread (the dialog's UI thread) when it has a context.
            context = SynchronizationContext.Current;
            discPresent = Directory.Exists(DiscFolder);
            // Inserting or removing the "disc" (creating or deleting the folder) is a recorder change.
            watcher = new Timer(CheckRecorder, null, 1000, 1000);
        }

        public static string DiscFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("XPBURN_DISC_FOLDER");
                if (String.IsNullOrEmpty(folder))
                    folder = Path.Combine(Path.GetTempPath(), "XPBurnDisc");
                return folder;
            }
        }

        private static long DiscSizeKB
        {
            get
            {
                long size;
                if (Int64.TryParse(Environment.GetEnvironmentVariable("XPBURN_DISC_KB"), out size) && size > 0)
                    return size;
                return 716800;
            }
        }

        public Media MediaInfo
        {
            get
            {
                Media media = new Media();
                bool present = Directory.Exists(DiscFolder);
                media.isUsable = present;
                media.isWritable = present && FreeDiscSpace > 0;
                media.isReadWrite = media.isWritable;
                media.isBlank = present && Directory.GetFileSystemEntries(DiscFolder).Length == 0;
                return media;
            }
        }

        /// <summary>Free space on the disc, in KB.</summary>
        public int FreeDiscSpace
        {
            get
            {
                if (!Directory.Exists(DiscFolder))
                    return 0;
                long used = 0;
                foreach (string f in Directory.GetFiles(DiscFolder, "*", SearchOption.AllDirectories))
                    used += new FileInfo(f).Length;
                long free = DiscSizeKB - used / 1024;
                return (int)Math.Max(0, Math.Min(free, Int32.MaxValue));
            }
        }

        public bool IsBurning
        {
            get { return isBurning; }
        }

        /// <summary>Queues a file for the next burn; filenameOnCD is its path on the disc.</summary>
        public void AddFile(string filename, string filenameOnCD)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("File not found", filename);
            files.Add(new KeyValuePair<string, string>(filename, filenameOnCD));
        }

        public void ClearFiles()
        {
            files.Clear();
        }

        /// <summary>
        /// Burns the queued files on a background thread and returns at once; BurnComplete reports the
        /// end (status 0 = success). A simulated burn goes through every step but writes nothing.
        /// </summary>
        public void RecordDisc(bool simulate, bool ejectAfterBurn)
        {
            if (isBurning)
                throw new InvalidOperationException("A burn is already in progress");
            isBurning = true;
            List<KeyValuePair<string, string>> toBurn = new List<KeyValuePair<string, string>>(files);
            files.Clear();
            Thread thread = new Thread(() => Burn(toBurn, simulate));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Burn(List<KeyValuePair<string, string>> toBurn, bool simulate)
        {
            uint status = 0;
            try
            {
                long totalBytes = 0;
                foreach (KeyValuePair<string, string> f in toBurn)
                    totalBytes += new FileInfo(f.Key).Length;
                int totalBlocks = (int)Math.Max(1, (totalBytes + BlockSize - 1) / BlockSize);

                Raise(() => { if (PreparingBurn != null) PreparingBurn(Math.Max(1, totalBlocks / 100)); });
                string disc = DiscFolder;
                if (!Directory.Exists(disc))
                    throw new IOException("No disc in the recorder");
                if (totalBytes / 1024 > FreeDiscSpace)
                    throw new IOException("Not enough space on the disc");

                for (int i = 0; i < toBurn.Count; i++)
                {
                    int step = i + 1;
                    Raise(() => { if (AddProgress != null) AddProgress(step, toBurn.Count); });
                }

                int block = 0;
                byte[] buffer = new byte[BlockSize];
                foreach (KeyValuePair<string, string> f in toBurn)
                {
                    string relative = f.Value.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
                    string target = Path.Combine(disc, relative);
                    FileStream output = null;
                    if (!simulate)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        output = File.Create(target);
                    }
                    using (FileStream input = File.OpenRead(f.Key))
                    {
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            if (output != null)
                                output.Write(buffer, 0, read);
                            int done = Math.Min(++block, totalBlocks);
                            Raise(() => { if (BlockProgress != null) BlockProgress(done, totalBlocks); });
                        }
                    }
                    if (output != null)
                        output.Close();
                }
                Raise(() => { if (ClosingDisc != null) ClosingDisc(1); });
            }
            catch (Exception)
            {
                status = 0x80004005; // E_FAIL
            }
            isBurning = false;
            uint result = status;
            Raise(() => { if (BurnComplete != null) BurnComplete(result); });
        }

        private void CheckRecorder(object state)
        {
            bool present = Directory.Exists(DiscFolder);
            if (present == discPresent)
                return;
            discPresent = present;
            Raise(() => { if (RecorderChange != null) RecorderChange(); });
        }

        private void Raise(Action action)
        {
            // Posted, in order, so a burn never waits on the UI thread; a closed window drops them.
            try
            {
                if (context != null)
                    context.Post(delegate { action(); }, null);
                else
                    action();
            }
            catch (Exception)
            {
            }
        }
    }
}
