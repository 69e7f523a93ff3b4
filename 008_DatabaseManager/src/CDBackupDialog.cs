/*
 * Burns backup files onto one or more CDs through an XPBurn recorder, splitting the file list
 * across discs as needed. The constructor lists either every file under the backup folder or only
 * files named DB.Backup, then shows their total size. CheckDisc runs on the check button or a
 * recorder change and stores the disc's free space. The backup click queues files from
 * filesRecordedIndex while they fit and starts the burn. The recorder's events report progress,
 * and BurnComplete asks for the next disc when files remain.
 */
using System;
using System.Windows.Forms;
using Brividor.VelriTra;

namespace DatabaseManager
{
    public partial class CDBackupDialog : Form
    {
        private string backupFilesDirectory;
        private XPBurn.XPBurnCD backupCD;
        /// <summary>
        /// Total size in KB of the files to back up, summed in bytes and then divided once.
        /// </summary>
        private long spaceNeeded = 0;
        private long spaceRecorded = 0;
        /// <summary>
        /// Position in the file list where the next disc resumes; it advances for burned files and
        /// for unreadable ones.
        /// </summary>
        private int filesRecordedIndex = 0;

        private int cdIndex = 0;
        /// <summary>
        /// Free KB read by the last CheckDisc, reduced as each file is queued, so CheckDisc must
        /// run before a burn starts.
        /// </summary>
        private long spaceAvailableOnCD = 0;
        /// <summary>
        /// Starts true so the backup button is enabled for the first disc; the click handler resets
        /// it and sets it again only when a file does not fit.
        /// </summary>
        private bool needMoreCds = true;
        private bool backupMedia = true;
        public CDBackupDialog(string backupFilesDirectory, bool backupMedia)
        {
            InitializeComponent();

            this.backupFilesDirectory = backupFilesDirectory;
            this.backupMedia = backupMedia;
            doBackupButton.Visible = false;

            try
            {
                // If the recorder cannot be created, the dialog is marked Cancel and returns
                // before any events are wired or sizes counted.
                backupCD = new XPBurn.XPBurnCD();
            }
            catch
            {
                Win32MessageBox.Show("Errore: impossibile scrivere sul supporto !");
                DialogResult = DialogResult.Cancel;
                return;
            }

            backupCD.AddProgress += new XPBurn.NotifyCDProgress(backupCD_AddProgress);
            backupCD.BlockProgress += new XPBurn.NotifyCDProgress(backupCD_BlockProgress);
            backupCD.BurnComplete += new XPBurn.NotifyCompletionStatus(backupCD_BurnComplete);
            backupCD.ClosingDisc += new XPBurn.NotifyEstimatedTime(backupCD_ClosingDisc);
            backupCD.PreparingBurn += new XPBurn.NotifyEstimatedTime(backupCD_PreparingBurn);
            backupCD.RecorderChange += new XPBurn.NotifyPnPActivity(backupCD_RecorderChange);

            string[] files;
            if (backupMedia)
            {
                files = System.IO.Directory.GetFiles(backupFilesDirectory, "*.*", System.IO.SearchOption.AllDirectories);
            }
            else
            {
                files = System.IO.Directory.GetFiles(backupFilesDirectory, "DB.Backup", System.IO.SearchOption.AllDirectories);
            }

            // Sizes are read without opening the files, so a file in use is counted too.
            foreach (string f in files)
            {
                try
                {
                    spaceNeeded += new System.IO.FileInfo(f).Length;
                }
                catch
                {
                }
            }

            // Integer division truncates: 1,500 bytes in total shows as 1 KB.
            spaceNeeded = spaceNeeded / 1024;

            progressBar.Visible = false;
            upperStatusLabel.Visible = true;
            upperStatusLabel.Text = Properties.Resources.SpaceNeededString + spaceNeeded.ToString() + " KB";
            lowerStatusLabel.Text = Properties.Resources.InsertCDString + " - (CD #" + (cdIndex + 1).ToString() + ")";
        }

        void backupCD_RecorderChange()
        {
            CheckDisc();
        }
        
        private void CheckDisc()
        {
            try
            {
                // With no disc present, reading the media info can throw, which the catch below
                // reports as a disc error.
                if (backupCD.MediaInfo.isWritable)
                {
                    doBackupButton.Visible = true;
                    // Enabled again for the next disc; once every file is burned it stays off.
                    doBackupButton.Enabled = needMoreCds;
                    upperStatusLabel.Text = "CD #" + (cdIndex + 1).ToString() + " - "+
                        Properties.Resources.FreeDiscSpaceString + backupCD.FreeDiscSpace + " KB -- " +
                        Properties.Resources.SpaceNeededString + spaceNeeded.ToString() + " KB";

                    lowerStatusLabel.Text = Properties.Resources.PressBackupString;

                    spaceAvailableOnCD = backupCD.FreeDiscSpace;
                }
                else
                {
                    doBackupButton.Visible = false;
                    upperStatusLabel.Text = Properties.Resources.SpaceNeededString + spaceNeeded.ToString() + " KB";
                    lowerStatusLabel.Text = Properties.Resources.CDNotWritableString;
                }
            }
            catch
            {
                upperStatusLabel.Text = Properties.Resources.SpaceNeededString + spaceNeeded.ToString() + " KB";
                lowerStatusLabel.Text = "Disc Error";
            }
        }

        private void backupCD_PreparingBurn(int nEstimatedSeconds)
        {
            lowerStatusLabel.Text = Properties.Resources.PreparingBurnString + nEstimatedSeconds.ToString();
        }

        private void backupCD_ClosingDisc(int nEstimatedSeconds)
        {
            lowerStatusLabel.Text = Properties.Resources.ClosingDiscString + nEstimatedSeconds.ToString();
        }

        private void backupCD_BurnComplete(uint status)
        {
            closeButton.Enabled = true;
            // Stays disabled until CheckDisc sees a writable disc again.
            doBackupButton.Enabled = false;

            // needMoreCds was set by the click that started this burn.
            if (needMoreCds)
            {
                cdIndex++;
                lowerStatusLabel.Text = Properties.Resources.InsertNextCDString + " - (CD #" + (cdIndex + 1).ToString() + ")";
            }
            else
            {
                lowerStatusLabel.Text = Properties.Resources.BackupCompleteString;
            }
            progressBar.Visible = false;
            upperStatusLabel.Visible = true;
            upperStatusLabel.Text = Properties.Resources.BurnCompletedString + " - status: " + status.ToString();
        }

        private void backupCD_BlockProgress(int nCompletedSteps, int nTotalSteps)
        {
            lowerStatusLabel.Text = Properties.Resources.BurnProgressString + " " + nCompletedSteps.ToString() + " / " + nTotalSteps.ToString();

            // Maximum is set before Value, because a Value above the current Maximum is rejected
            // by the progress bar.
            progressBar.Maximum = nTotalSteps;
            progressBar.Value = nCompletedSteps;
        }

        private void backupCD_AddProgress(int nCompletedSteps, int nTotalSteps)
        {
            lowerStatusLabel.Text = Properties.Resources.AddingProgressString + " " + nCompletedSteps.ToString() + " / " + nTotalSteps.ToString();
        }

        private void doBackupButton_Click(object sender, EventArgs e)
        {
            // Both buttons stay off during the burn, and BurnComplete enables Close again.
            closeButton.Enabled = false;
            doBackupButton.Enabled = false;

            // The list is rebuilt here, so filesRecordedIndex only points at the right file if
            // this listing comes back in the same order as on earlier discs.
            string[] files;
            if (backupMedia)
            {
                files = System.IO.Directory.GetFiles(backupFilesDirectory, "*.*", System.IO.SearchOption.AllDirectories);
            }
            else
            {
                files = System.IO.Directory.GetFiles(backupFilesDirectory, "DB.Backup", System.IO.SearchOption.AllDirectories);
            }

            // With a folder of C:\Data\Backup, the index falls after C:\Data\, so
            // C:\Data\Backup\x\a.bin is written as Backup\x\a.bin.
            int index = backupFilesDirectory.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1;
            needMoreCds = false;
            long fileSize = 0;

            // Files burned on the earlier discs are skipped.
            for (int i = filesRecordedIndex; i < files.Length; i++)
            {
                string f = files[i];
                try
                {
                    System.IO.FileStream stream = System.IO.File.OpenRead(f);
                    // Sizes are truncated per file, so a file under 1,024 bytes counts as 0 KB.
                    fileSize = stream.Length / 1024;
                    stream.Close();
                }
                catch
                {
                    // An unreadable file is reported and skipped; the files after it are still burned.
                    Win32MessageBox.Show("Errore: impossibile leggere il file " + f);
                    filesRecordedIndex++;
                    continue;
                }

                // An exact fit counts as full: 700 KB free minus a 700 KB file gives 0, so that
                // file waits at filesRecordedIndex for the next disc.
                if (spaceAvailableOnCD - fileSize <= 0)
                {
                    needMoreCds = true; 
                    break;
                }

                spaceAvailableOnCD -= fileSize;
                spaceRecorded += fileSize;
                filesRecordedIndex++;
                string relativePath = f.Substring(index);
                backupCD.AddFile(f, relativePath);
            }

            progressBar.Visible = true;
            progressBar.Width = 400;
            upperStatusLabel.Visible = false;
            // Starts the burn with the test-only and eject choices; progress and the end of the
            // burn come back through the event handlers.
            backupCD.RecordDisc(simulateCheckBox.Checked, ejectCheckBox.Checked);
        }

        private void checkDiscButton_Click(object sender, EventArgs e)
        {
            CheckDisc();
        }

        private void CDBackupDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

    }
}
