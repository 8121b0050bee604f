namespace Directory_Listing_to_File
{
    partial class Form1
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSearchTerms = new System.Windows.Forms.Label();
            this.txtSearchTerms = new System.Windows.Forms.TextBox();
            this.lblSearchEngines = new System.Windows.Forms.Label();
            this.clbSearchEngines = new System.Windows.Forms.CheckedListBox();
            this.lblOutputFormats = new System.Windows.Forms.Label();
            this.clbOutputFormats = new System.Windows.Forms.CheckedListBox();
            this.lblExportFolder = new System.Windows.Forms.Label();
            this.txtExportFolder = new System.Windows.Forms.TextBox();
            this.lblDelay = new System.Windows.Forms.Label();
            this.nudDelay = new System.Windows.Forms.NumericUpDown();
            this.lblPageStart = new System.Windows.Forms.Label();
            this.nudPageStart = new System.Windows.Forms.NumericUpDown();
            this.lblOverorAppend = new System.Windows.Forms.Label();
            this.cboOverorAppend = new System.Windows.Forms.ComboBox();
            this.chkHarvest = new System.Windows.Forms.CheckBox();
            this.lblHarvestDepth = new System.Windows.Forms.Label();
            this.nudHarvestDepth = new System.Windows.Forms.NumericUpDown();
            this.lblHarvestMaxLinks = new System.Windows.Forms.Label();
            this.nudHarvestMaxLinks = new System.Windows.Forms.NumericUpDown();
            this.lblAllowedExtensions = new System.Windows.Forms.Label();
            this.txtAllowedExtensions = new System.Windows.Forms.TextBox();
            this.chkHeaders = new System.Windows.Forms.CheckBox();
            this.lblHeaders = new System.Windows.Forms.Label();
            this.txtHeaders = new System.Windows.Forms.TextBox();
            this.grpRegistration = new System.Windows.Forms.GroupBox();
            this.lblKey = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblFirst = new System.Windows.Forms.Label();
            this.txtFirst = new System.Windows.Forms.TextBox();
            this.lblLast = new System.Windows.Forms.Label();
            this.txtLast = new System.Windows.Forms.TextBox();
            this.btnRegister = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.grpRegistration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPageStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHarvestDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHarvestMaxLinks)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSearchTerms
            // 
            this.lblSearchTerms.AutoSize = true;
            this.lblSearchTerms.Location = new System.Drawing.Point(12, 9);
            this.lblSearchTerms.Name = "lblSearchTerms";
            this.lblSearchTerms.TabIndex = 0;
            this.lblSearchTerms.Text = "Search terms (one per line)";
            // 
            // txtSearchTerms
            // 
            this.txtSearchTerms.Location = new System.Drawing.Point(12, 25);
            this.txtSearchTerms.Multiline = true;
            this.txtSearchTerms.Name = "txtSearchTerms";
            this.txtSearchTerms.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSearchTerms.Size = new System.Drawing.Size(240, 150);
            this.txtSearchTerms.TabIndex = 1;
            // 
            // lblSearchEngines
            // 
            this.lblSearchEngines.AutoSize = true;
            this.lblSearchEngines.Location = new System.Drawing.Point(12, 185);
            this.lblSearchEngines.Name = "lblSearchEngines";
            this.lblSearchEngines.TabIndex = 2;
            this.lblSearchEngines.Text = "Search engines";
            // 
            // clbSearchEngines
            // 
            this.clbSearchEngines.CheckOnClick = true;
            this.clbSearchEngines.FormattingEnabled = true;
            this.clbSearchEngines.Items.AddRange(new object[] {
            "http://maps.google.com",
            "http://www.bing.com",
            "http://www.yellowpages.com"});
            this.clbSearchEngines.Location = new System.Drawing.Point(12, 201);
            this.clbSearchEngines.Name = "clbSearchEngines";
            this.clbSearchEngines.Size = new System.Drawing.Size(240, 64);
            this.clbSearchEngines.TabIndex = 3;
            // 
            // lblOutputFormats
            // 
            this.lblOutputFormats.AutoSize = true;
            this.lblOutputFormats.Location = new System.Drawing.Point(12, 275);
            this.lblOutputFormats.Name = "lblOutputFormats";
            this.lblOutputFormats.TabIndex = 4;
            this.lblOutputFormats.Text = "Output formats";
            // 
            // clbOutputFormats
            // 
            this.clbOutputFormats.CheckOnClick = true;
            this.clbOutputFormats.FormattingEnabled = true;
            this.clbOutputFormats.Items.AddRange(new object[] {
            "CSV",
            "TSV",
            "PSV"});
            this.clbOutputFormats.Location = new System.Drawing.Point(12, 291);
            this.clbOutputFormats.Name = "clbOutputFormats";
            this.clbOutputFormats.Size = new System.Drawing.Size(240, 64);
            this.clbOutputFormats.TabIndex = 5;
            // 
            // lblExportFolder
            // 
            this.lblExportFolder.AutoSize = true;
            this.lblExportFolder.Location = new System.Drawing.Point(270, 9);
            this.lblExportFolder.Name = "lblExportFolder";
            this.lblExportFolder.TabIndex = 6;
            this.lblExportFolder.Text = "Export folder";
            // 
            // txtExportFolder
            // 
            this.txtExportFolder.Location = new System.Drawing.Point(270, 25);
            this.txtExportFolder.Name = "txtExportFolder";
            this.txtExportFolder.Size = new System.Drawing.Size(230, 20);
            this.txtExportFolder.TabIndex = 7;
            // 
            // lblDelay
            // 
            this.lblDelay.AutoSize = true;
            this.lblDelay.Location = new System.Drawing.Point(270, 55);
            this.lblDelay.Name = "lblDelay";
            this.lblDelay.TabIndex = 8;
            this.lblDelay.Text = "Delay (ms)";
            // 
            // nudDelay
            // 
            this.nudDelay.Increment = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudDelay.Location = new System.Drawing.Point(270, 71);
            this.nudDelay.Maximum = new decimal(new int[] {
            600000,
            0,
            0,
            0});
            this.nudDelay.Name = "nudDelay";
            this.nudDelay.Size = new System.Drawing.Size(100, 20);
            this.nudDelay.TabIndex = 9;
            // 
            // lblPageStart
            // 
            this.lblPageStart.AutoSize = true;
            this.lblPageStart.Location = new System.Drawing.Point(390, 55);
            this.lblPageStart.Name = "lblPageStart";
            this.lblPageStart.TabIndex = 10;
            this.lblPageStart.Text = "First page";
            // 
            // nudPageStart
            // 
            this.nudPageStart.Location = new System.Drawing.Point(390, 71);
            this.nudPageStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPageStart.Name = "nudPageStart";
            this.nudPageStart.Size = new System.Drawing.Size(110, 20);
            this.nudPageStart.TabIndex = 11;
            this.nudPageStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblOverorAppend
            // 
            this.lblOverorAppend.AutoSize = true;
            this.lblOverorAppend.Location = new System.Drawing.Point(270, 101);
            this.lblOverorAppend.Name = "lblOverorAppend";
            this.lblOverorAppend.TabIndex = 12;
            this.lblOverorAppend.Text = "Existing files";
            // 
            // cboOverorAppend
            // 
            this.cboOverorAppend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOverorAppend.FormattingEnabled = true;
            this.cboOverorAppend.Items.AddRange(new object[] {
            "Overwrite",
            "Append"});
            this.cboOverorAppend.Location = new System.Drawing.Point(270, 117);
            this.cboOverorAppend.Name = "cboOverorAppend";
            this.cboOverorAppend.Size = new System.Drawing.Size(230, 21);
            this.cboOverorAppend.TabIndex = 13;
            // 
            // chkHarvest
            // 
            this.chkHarvest.AutoSize = true;
            this.chkHarvest.Location = new System.Drawing.Point(270, 150);
            this.chkHarvest.Name = "chkHarvest";
            this.chkHarvest.TabIndex = 14;
            this.chkHarvest.Text = "Harvest e-mail, phones and Facebook";
            this.chkHarvest.UseVisualStyleBackColor = true;
            // 
            // lblHarvestDepth
            // 
            this.lblHarvestDepth.AutoSize = true;
            this.lblHarvestDepth.Location = new System.Drawing.Point(270, 175);
            this.lblHarvestDepth.Name = "lblHarvestDepth";
            this.lblHarvestDepth.TabIndex = 15;
            this.lblHarvestDepth.Text = "Depth";
            // 
            // nudHarvestDepth
            // 
            this.nudHarvestDepth.Location = new System.Drawing.Point(270, 191);
            this.nudHarvestDepth.Name = "nudHarvestDepth";
            this.nudHarvestDepth.Size = new System.Drawing.Size(100, 20);
            this.nudHarvestDepth.TabIndex = 16;
            // 
            // lblHarvestMaxLinks
            // 
            this.lblHarvestMaxLinks.AutoSize = true;
            this.lblHarvestMaxLinks.Location = new System.Drawing.Point(390, 175);
            this.lblHarvestMaxLinks.Name = "lblHarvestMaxLinks";
            this.lblHarvestMaxLinks.TabIndex = 17;
            this.lblHarvestMaxLinks.Text = "Max links";
            // 
            // nudHarvestMaxLinks
            // 
            this.nudHarvestMaxLinks.Location = new System.Drawing.Point(390, 191);
            this.nudHarvestMaxLinks.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudHarvestMaxLinks.Name = "nudHarvestMaxLinks";
            this.nudHarvestMaxLinks.Size = new System.Drawing.Size(110, 20);
            this.nudHarvestMaxLinks.TabIndex = 18;
            // 
            // lblAllowedExtensions
            // 
            this.lblAllowedExtensions.AutoSize = true;
            this.lblAllowedExtensions.Location = new System.Drawing.Point(270, 221);
            this.lblAllowedExtensions.Name = "lblAllowedExtensions";
            this.lblAllowedExtensions.TabIndex = 19;
            this.lblAllowedExtensions.Text = "Allowed extensions (|htm|html|php|)";
            // 
            // txtAllowedExtensions
            // 
            this.txtAllowedExtensions.Location = new System.Drawing.Point(270, 237);
            this.txtAllowedExtensions.Name = "txtAllowedExtensions";
            this.txtAllowedExtensions.Size = new System.Drawing.Size(230, 20);
            this.txtAllowedExtensions.TabIndex = 20;
            // 
            // chkHeaders
            // 
            this.chkHeaders.AutoSize = true;
            this.chkHeaders.Location = new System.Drawing.Point(520, 9);
            this.chkHeaders.Name = "chkHeaders";
            this.chkHeaders.TabIndex = 21;
            this.chkHeaders.Text = "Write a header row";
            this.chkHeaders.UseVisualStyleBackColor = true;
            // 
            // lblHeaders
            // 
            this.lblHeaders.AutoSize = true;
            this.lblHeaders.Location = new System.Drawing.Point(520, 32);
            this.lblHeaders.Name = "lblHeaders";
            this.lblHeaders.TabIndex = 22;
            this.lblHeaders.Text = "Headers (one per line)";
            // 
            // txtHeaders
            // 
            this.txtHeaders.Location = new System.Drawing.Point(520, 48);
            this.txtHeaders.Multiline = true;
            this.txtHeaders.Name = "txtHeaders";
            this.txtHeaders.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHeaders.Size = new System.Drawing.Size(220, 150);
            this.txtHeaders.TabIndex = 23;
            // 
            // grpRegistration
            // 
            this.grpRegistration.Controls.Add(this.lblKey);
            this.grpRegistration.Controls.Add(this.txtKey);
            this.grpRegistration.Controls.Add(this.lblEmail);
            this.grpRegistration.Controls.Add(this.txtEmail);
            this.grpRegistration.Controls.Add(this.lblFirst);
            this.grpRegistration.Controls.Add(this.txtFirst);
            this.grpRegistration.Controls.Add(this.lblLast);
            this.grpRegistration.Controls.Add(this.txtLast);
            this.grpRegistration.Controls.Add(this.btnRegister);
            this.grpRegistration.Location = new System.Drawing.Point(520, 210);
            this.grpRegistration.Name = "grpRegistration";
            this.grpRegistration.Size = new System.Drawing.Size(220, 175);
            this.grpRegistration.TabIndex = 24;
            this.grpRegistration.TabStop = false;
            this.grpRegistration.Text = "Registration";
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new System.Drawing.Point(6, 22);
            this.lblKey.Name = "lblKey";
            this.lblKey.TabIndex = 0;
            this.lblKey.Text = "Key";
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(80, 19);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(130, 20);
            this.txtKey.TabIndex = 1;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(6, 48);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.TabIndex = 2;
            this.lblEmail.Text = "E-mail";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(80, 45);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(130, 20);
            this.txtEmail.TabIndex = 3;
            // 
            // lblFirst
            // 
            this.lblFirst.AutoSize = true;
            this.lblFirst.Location = new System.Drawing.Point(6, 74);
            this.lblFirst.Name = "lblFirst";
            this.lblFirst.TabIndex = 4;
            this.lblFirst.Text = "First name";
            // 
            // txtFirst
            // 
            this.txtFirst.Location = new System.Drawing.Point(80, 71);
            this.txtFirst.Name = "txtFirst";
            this.txtFirst.Size = new System.Drawing.Size(130, 20);
            this.txtFirst.TabIndex = 5;
            // 
            // lblLast
            // 
            this.lblLast.AutoSize = true;
            this.lblLast.Location = new System.Drawing.Point(6, 100);
            this.lblLast.Name = "lblLast";
            this.lblLast.TabIndex = 6;
            this.lblLast.Text = "Last name";
            // 
            // txtLast
            // 
            this.txtLast.Location = new System.Drawing.Point(80, 97);
            this.txtLast.Name = "txtLast";
            this.txtLast.Size = new System.Drawing.Size(130, 20);
            this.txtLast.TabIndex = 7;
            // 
            // btnRegister
            // 
            this.btnRegister.Location = new System.Drawing.Point(135, 135);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(75, 23);
            this.btnRegister.TabIndex = 8;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 395);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 25;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(93, 395);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 26;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(665, 395);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 27;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 428);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(728, 20);
            this.progressBar1.TabIndex = 28;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 456);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.TabIndex = 29;
            this.lblStatus.Text = "Ready";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 480);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.grpRegistration);
            this.Controls.Add(this.txtHeaders);
            this.Controls.Add(this.lblHeaders);
            this.Controls.Add(this.chkHeaders);
            this.Controls.Add(this.txtAllowedExtensions);
            this.Controls.Add(this.lblAllowedExtensions);
            this.Controls.Add(this.nudHarvestMaxLinks);
            this.Controls.Add(this.lblHarvestMaxLinks);
            this.Controls.Add(this.nudHarvestDepth);
            this.Controls.Add(this.lblHarvestDepth);
            this.Controls.Add(this.chkHarvest);
            this.Controls.Add(this.cboOverorAppend);
            this.Controls.Add(this.lblOverorAppend);
            this.Controls.Add(this.nudPageStart);
            this.Controls.Add(this.lblPageStart);
            this.Controls.Add(this.nudDelay);
            this.Controls.Add(this.lblDelay);
            this.Controls.Add(this.txtExportFolder);
            this.Controls.Add(this.lblExportFolder);
            this.Controls.Add(this.clbOutputFormats);
            this.Controls.Add(this.lblOutputFormats);
            this.Controls.Add(this.clbSearchEngines);
            this.Controls.Add(this.lblSearchEngines);
            this.Controls.Add(this.txtSearchTerms);
            this.Controls.Add(this.lblSearchTerms);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Directory Listing to File";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.grpRegistration.ResumeLayout(false);
            this.grpRegistration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPageStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHarvestDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHarvestMaxLinks)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSearchTerms;
        internal System.Windows.Forms.TextBox txtSearchTerms;
        private System.Windows.Forms.Label lblSearchEngines;
        internal System.Windows.Forms.CheckedListBox clbSearchEngines;
        private System.Windows.Forms.Label lblOutputFormats;
        internal System.Windows.Forms.CheckedListBox clbOutputFormats;
        private System.Windows.Forms.Label lblExportFolder;
        internal System.Windows.Forms.TextBox txtExportFolder;
        private System.Windows.Forms.Label lblDelay;
        internal System.Windows.Forms.NumericUpDown nudDelay;
        private System.Windows.Forms.Label lblPageStart;
        internal System.Windows.Forms.NumericUpDown nudPageStart;
        private System.Windows.Forms.Label lblOverorAppend;
        internal System.Windows.Forms.ComboBox cboOverorAppend;
        internal System.Windows.Forms.CheckBox chkHarvest;
        private System.Windows.Forms.Label lblHarvestDepth;
        internal System.Windows.Forms.NumericUpDown nudHarvestDepth;
        private System.Windows.Forms.Label lblHarvestMaxLinks;
        internal System.Windows.Forms.NumericUpDown nudHarvestMaxLinks;
        private System.Windows.Forms.Label lblAllowedExtensions;
        internal System.Windows.Forms.TextBox txtAllowedExtensions;
        internal System.Windows.Forms.CheckBox chkHeaders;
        private System.Windows.Forms.Label lblHeaders;
        internal System.Windows.Forms.TextBox txtHeaders;
        private System.Windows.Forms.GroupBox grpRegistration;
        private System.Windows.Forms.Label lblKey;
        internal System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Label lblEmail;
        internal System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblFirst;
        internal System.Windows.Forms.TextBox txtFirst;
        private System.Windows.Forms.Label lblLast;
        internal System.Windows.Forms.TextBox txtLast;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblStatus;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
