namespace SetupTv.Sections
{
    partial class E2S_Setup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.chkDeleteChannels = new System.Windows.Forms.CheckBox();
            this.chkDeleteGroups = new System.Windows.Forms.CheckBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lstOperations = new System.Windows.Forms.ListBox();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(12, 12);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.TabIndex = 0;
            this.lblFolder.Text = "Folder of the Enigma2 settings:";
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(12, 32);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(370, 20);
            this.txtFolder.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(388, 30);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(80, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // chkDeleteChannels
            // 
            this.chkDeleteChannels.AutoSize = true;
            this.chkDeleteChannels.Location = new System.Drawing.Point(12, 62);
            this.chkDeleteChannels.Name = "chkDeleteChannels";
            this.chkDeleteChannels.TabIndex = 3;
            this.chkDeleteChannels.Text = "Delete the old channels";
            // 
            // chkDeleteGroups
            // 
            this.chkDeleteGroups.AutoSize = true;
            this.chkDeleteGroups.Location = new System.Drawing.Point(12, 85);
            this.chkDeleteGroups.Name = "chkDeleteGroups";
            this.chkDeleteGroups.TabIndex = 4;
            this.chkDeleteGroups.Text = "Delete the old channel groups";
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(12, 112);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(80, 23);
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(98, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lstOperations
            // 
            this.lstOperations.Location = new System.Drawing.Point(12, 145);
            this.lstOperations.Name = "lstOperations";
            this.lstOperations.Size = new System.Drawing.Size(456, 264);
            this.lstOperations.TabIndex = 7;
            // 
            // worker
            // 
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            this.worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.worker_ProgressChanged);
            this.worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            // 
            // E2S_Setup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.chkDeleteChannels);
            this.Controls.Add(this.chkDeleteGroups);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lstOperations);
            this.Name = "E2S_Setup";
            this.Size = new System.Drawing.Size(480, 420);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblFolder;
        internal System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Button btnBrowse;
        internal System.Windows.Forms.CheckBox chkDeleteChannels;
        internal System.Windows.Forms.CheckBox chkDeleteGroups;
        internal System.Windows.Forms.Button btnImport;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.ListBox lstOperations;
        private System.ComponentModel.BackgroundWorker worker;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
