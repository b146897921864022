namespace InterfaceFile
{
    partial class frmInterfaceFile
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInterfaceFile));
            this.radDaily = new System.Windows.Forms.RadioButton();
            this.RadMonthly = new System.Windows.Forms.RadioButton();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.btnGenerateDaily = new System.Windows.Forms.Button();
            this.lblFtpStatus = new System.Windows.Forms.Label();
            this.lblFtpStatusVal = new System.Windows.Forms.Label();
            this.btnFtpConnect = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radDaily
            // 
            this.radDaily.AutoSize = true;
            this.radDaily.Location = new System.Drawing.Point(28, 12);
            this.radDaily.Name = "radDaily";
            this.radDaily.Size = new System.Drawing.Size(48, 17);
            this.radDaily.TabIndex = 0;
            this.radDaily.TabStop = true;
            this.radDaily.Text = "Daily";
            this.radDaily.UseVisualStyleBackColor = true;
            this.radDaily.CheckedChanged += new System.EventHandler(this.radDaily_CheckedChanged);
            // 
            // RadMonthly
            // 
            this.RadMonthly.AutoSize = true;
            this.RadMonthly.Location = new System.Drawing.Point(139, 12);
            this.RadMonthly.Name = "RadMonthly";
            this.RadMonthly.Size = new System.Drawing.Size(62, 17);
            this.RadMonthly.TabIndex = 1;
            this.RadMonthly.TabStop = true;
            this.RadMonthly.Text = "Monthly";
            this.RadMonthly.UseVisualStyleBackColor = true;
            this.RadMonthly.CheckedChanged += new System.EventHandler(this.RadMonthly_CheckedChanged);
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.CustomFormat = "dd MMM yyyy";
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartDate.Location = new System.Drawing.Point(86, 87);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(115, 20);
            this.dtpStartDate.TabIndex = 2;
            // 
            // lblStartDate
            // 
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(21, 94);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(58, 13);
            this.lblStartDate.TabIndex = 3;
            this.lblStartDate.Text = "Start Date:";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.CustomFormat = "dd MMM yyyy";
            this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndDate.Location = new System.Drawing.Point(86, 127);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(115, 20);
            this.dtpEndDate.TabIndex = 4;
            // 
            // lblEndDate
            // 
            this.lblEndDate.AutoSize = true;
            this.lblEndDate.Location = new System.Drawing.Point(21, 134);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(55, 13);
            this.lblEndDate.TabIndex = 5;
            this.lblEndDate.Text = "End Date:";
            // 
            // btnGenerateDaily
            // 
            this.btnGenerateDaily.Location = new System.Drawing.Point(122, 178);
            this.btnGenerateDaily.Name = "btnGenerateDaily";
            this.btnGenerateDaily.Size = new System.Drawing.Size(164, 32);
            this.btnGenerateDaily.TabIndex = 6;
            this.btnGenerateDaily.Text = "Generate Daily Interface File";
            this.btnGenerateDaily.UseVisualStyleBackColor = true;
            this.btnGenerateDaily.Click += new System.EventHandler(this.btnGenerateDaily_Click);
            // 
            // lblFtpStatus
            // 
            this.lblFtpStatus.AutoSize = true;
            this.lblFtpStatus.Location = new System.Drawing.Point(21, 53);
            this.lblFtpStatus.Name = "lblFtpStatus";
            this.lblFtpStatus.Size = new System.Drawing.Size(58, 13);
            this.lblFtpStatus.TabIndex = 8;
            this.lblFtpStatus.Text = "Ftp Status:";
            // 
            // lblFtpStatusVal
            // 
            this.lblFtpStatusVal.AutoSize = true;
            this.lblFtpStatusVal.Font = new System.Drawing.Font("Arial Black", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFtpStatusVal.ForeColor = System.Drawing.Color.Red;
            this.lblFtpStatusVal.Location = new System.Drawing.Point(85, 46);
            this.lblFtpStatusVal.Name = "lblFtpStatusVal";
            this.lblFtpStatusVal.Size = new System.Drawing.Size(132, 23);
            this.lblFtpStatusVal.TabIndex = 9;
            this.lblFtpStatusVal.Text = "Disconnected";
            // 
            // btnFtpConnect
            // 
            this.btnFtpConnect.Location = new System.Drawing.Point(24, 178);
            this.btnFtpConnect.Name = "btnFtpConnect";
            this.btnFtpConnect.Size = new System.Drawing.Size(81, 32);
            this.btnFtpConnect.TabIndex = 10;
            this.btnFtpConnect.Text = "FTP Connect";
            this.btnFtpConnect.UseVisualStyleBackColor = true;
            this.btnFtpConnect.Click += new System.EventHandler(this.btnFtpConnect_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(224, 12);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(62, 32);
            this.btnExit.TabIndex = 11;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmInterfaceFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 225);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnFtpConnect);
            this.Controls.Add(this.lblFtpStatusVal);
            this.Controls.Add(this.lblFtpStatus);
            this.Controls.Add(this.btnGenerateDaily);
            this.Controls.Add(this.lblEndDate);
            this.Controls.Add(this.dtpEndDate);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.dtpStartDate);
            this.Controls.Add(this.RadMonthly);
            this.Controls.Add(this.radDaily);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmInterfaceFile";
            this.Text = "Cougar V7 Harbourview Interface Files";
            this.Load += new System.EventHandler(this.frmInterfaceFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radDaily;
        private System.Windows.Forms.RadioButton RadMonthly;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.Button btnGenerateDaily;
        private System.Windows.Forms.Label lblFtpStatus;
        private System.Windows.Forms.Label lblFtpStatusVal;
        private System.Windows.Forms.Button btnFtpConnect;
        private System.Windows.Forms.Button btnExit;
    }
}
