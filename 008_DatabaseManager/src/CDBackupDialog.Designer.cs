namespace DatabaseManager
{
    partial class CDBackupDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDBackupDialog));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lowerStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.upperStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.doBackupButton = new System.Windows.Forms.Button();
            this.simulateCheckBox = new System.Windows.Forms.CheckBox();
            this.ejectCheckBox = new System.Windows.Forms.CheckBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.checkDiscButton = new System.Windows.Forms.Button();
            this.statusStrip1.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lowerStatusLabel});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip1.SizingGrip = false;
            // 
            // lowerStatusLabel
            // 
            this.lowerStatusLabel.Name = "lowerStatusLabel";
            resources.ApplyResources(this.lowerStatusLabel, "lowerStatusLabel");
            // 
            // statusStrip2
            // 
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar,
            this.upperStatusLabel});
            resources.ApplyResources(this.statusStrip2, "statusStrip2");
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip2.SizingGrip = false;
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            resources.ApplyResources(this.progressBar, "progressBar");
            // 
            // upperStatusLabel
            // 
            this.upperStatusLabel.Name = "upperStatusLabel";
            resources.ApplyResources(this.upperStatusLabel, "upperStatusLabel");
            // 
            // doBackupButton
            // 
            resources.ApplyResources(this.doBackupButton, "doBackupButton");
            this.doBackupButton.Name = "doBackupButton";
            this.doBackupButton.UseVisualStyleBackColor = true;
            this.doBackupButton.Click += new System.EventHandler(this.doBackupButton_Click);
            // 
            // simulateCheckBox
            // 
            resources.ApplyResources(this.simulateCheckBox, "simulateCheckBox");
            this.simulateCheckBox.Name = "simulateCheckBox";
            this.simulateCheckBox.UseVisualStyleBackColor = true;
            // 
            // ejectCheckBox
            // 
            resources.ApplyResources(this.ejectCheckBox, "ejectCheckBox");
            this.ejectCheckBox.Name = "ejectCheckBox";
            this.ejectCheckBox.UseVisualStyleBackColor = true;
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // checkDiscButton
            // 
            this.checkDiscButton.Image = global::DatabaseManager.Properties.Resources.cd_into;
            resources.ApplyResources(this.checkDiscButton, "checkDiscButton");
            this.checkDiscButton.Name = "checkDiscButton";
            this.checkDiscButton.UseVisualStyleBackColor = true;
            this.checkDiscButton.Click += new System.EventHandler(this.checkDiscButton_Click);
            // 
            // CDBackupDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.checkDiscButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.ejectCheckBox);
            this.Controls.Add(this.simulateCheckBox);
            this.Controls.Add(this.doBackupButton);
            this.Controls.Add(this.statusStrip2);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDBackupDialog";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDBackupDialog_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripStatusLabel lowerStatusLabel;
        private System.Windows.Forms.Button doBackupButton;
        private System.Windows.Forms.CheckBox simulateCheckBox;
        private System.Windows.Forms.CheckBox ejectCheckBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button checkDiscButton;
        private System.Windows.Forms.ToolStripStatusLabel upperStatusLabel;
    }
}
