namespace Brividor.VelriTra.Office
{
    partial class OutlookRecapDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.summaryLabel = new System.Windows.Forms.Label();
            this.operationsListView = new System.Windows.Forms.ListView();
            this.operationColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.kindColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.descriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // summaryLabel
            // 
            this.summaryLabel.Location = new System.Drawing.Point(12, 9);
            this.summaryLabel.Name = "summaryLabel";
            this.summaryLabel.Size = new System.Drawing.Size(560, 20);
            // 
            // operationsListView
            // 
            this.operationsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.operationColumnHeader,
            this.kindColumnHeader,
            this.descriptionColumnHeader});
            this.operationsListView.FullRowSelect = true;
            this.operationsListView.Location = new System.Drawing.Point(12, 32);
            this.operationsListView.Name = "operationsListView";
            this.operationsListView.Size = new System.Drawing.Size(560, 280);
            this.operationsListView.TabIndex = 0;
            this.operationsListView.View = System.Windows.Forms.View.Details;
            // 
            // operationColumnHeader
            // 
            this.operationColumnHeader.Text = "Operation";
            this.operationColumnHeader.Width = 80;
            // 
            // kindColumnHeader
            // 
            this.kindColumnHeader.Text = "Item";
            this.kindColumnHeader.Width = 90;
            // 
            // descriptionColumnHeader
            // 
            this.descriptionColumnHeader.Text = "Description";
            this.descriptionColumnHeader.Width = 380;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(416, 322);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(497, 322);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Annulla";
            // 
            // OutlookRecapDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(584, 357);
            this.Controls.Add(this.summaryLabel);
            this.Controls.Add(this.operationsListView);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutlookRecapDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synchronisation summary";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label summaryLabel;
        private System.Windows.Forms.ListView operationsListView;
        private System.Windows.Forms.ColumnHeader operationColumnHeader;
        private System.Windows.Forms.ColumnHeader kindColumnHeader;
        private System.Windows.Forms.ColumnHeader descriptionColumnHeader;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
