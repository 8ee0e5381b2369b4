namespace WF2KUtility
{
    partial class formDiagnostic_2042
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formDiagnostic_2042));
            this.labPollInterval = new System.Windows.Forms.Label();
            this.numPollInterval = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnPCConfig = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cbSetSValue = new System.Windows.Forms.CheckBox();
            this.nUDTimeout = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnGetSValue = new System.Windows.Forms.Button();
            this.btnSetSValue = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbSetPOValue = new System.Windows.Forms.CheckBox();
            this.btnGetPOValue = new System.Windows.Forms.Button();
            this.btnSetPOValue = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnGetRSSI = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtRSSI = new System.Windows.Forms.TextBox();
            this.timerConnect = new System.Windows.Forms.Timer(this.components);
            this.timerReqCmd = new System.Windows.Forms.Timer(this.components);
            this.timerRefreshCNTStatus = new System.Windows.Forms.Timer(this.components);
            this.timerRefreshDataValue = new System.Windows.Forms.Timer(this.components);
            this.btnConfig = new System.Windows.Forms.Button();
            this.lbLog = new System.Windows.Forms.ListBox();
            this.LogClr = new System.Windows.Forms.Button();
            this.RSSI_ImgLEDList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.DO_ImgLEDList = new System.Windows.Forms.ImageList(this.components);
            this.timerDOFlagReset = new System.Windows.Forms.Timer(this.components);
            this.DOStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numPollInterval)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTimeout)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // labPollInterval
            // 
            this.labPollInterval.AutoSize = true;
            this.labPollInterval.Location = new System.Drawing.Point(6, 30);
            this.labPollInterval.Name = "labPollInterval";
            this.labPollInterval.Size = new System.Drawing.Size(62, 13);
            this.labPollInterval.TabIndex = 7;
            this.labPollInterval.Text = "Poll Interval";
            // 
            // numPollInterval
            // 
            this.numPollInterval.Location = new System.Drawing.Point(90, 26);
            this.numPollInterval.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numPollInterval.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numPollInterval.Name = "numPollInterval";
            this.numPollInterval.Size = new System.Drawing.Size(63, 20);
            this.numPollInterval.TabIndex = 6;
            this.numPollInterval.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numPollInterval.ValueChanged += new System.EventHandler(this.numPollInterval_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox6);
            this.panel1.Controls.Add(this.groupBox5);
            this.panel1.Controls.Add(this.groupBox4);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Location = new System.Drawing.Point(12, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(663, 240);
            this.panel1.TabIndex = 8;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btnPCConfig);
            this.groupBox6.Location = new System.Drawing.Point(506, 102);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(147, 129);
            this.groupBox6.TabIndex = 26;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Pair Connection";
            // 
            // btnPCConfig
            // 
            this.btnPCConfig.Location = new System.Drawing.Point(25, 45);
            this.btnPCConfig.Name = "btnPCConfig";
            this.btnPCConfig.Size = new System.Drawing.Size(96, 44);
            this.btnPCConfig.TabIndex = 11;
            this.btnPCConfig.Text = "Configuration";
            this.btnPCConfig.UseVisualStyleBackColor = true;
            this.btnPCConfig.Click += new System.EventHandler(this.btnPCConfig_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cbSetSValue);
            this.groupBox5.Controls.Add(this.nUDTimeout);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.btnGetSValue);
            this.groupBox5.Controls.Add(this.btnSetSValue);
            this.groupBox5.Location = new System.Drawing.Point(213, 102);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(281, 129);
            this.groupBox5.TabIndex = 26;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Safe Value of DO";
            // 
            // cbSetSValue
            // 
            this.cbSetSValue.AutoSize = true;
            this.cbSetSValue.Location = new System.Drawing.Point(62, 37);
            this.cbSetSValue.Name = "cbSetSValue";
            this.cbSetSValue.Size = new System.Drawing.Size(59, 17);
            this.cbSetSValue.TabIndex = 24;
            this.cbSetSValue.Text = "Enable";
            this.cbSetSValue.UseVisualStyleBackColor = true;
            // 
            // nUDTimeout
            // 
            this.nUDTimeout.Location = new System.Drawing.Point(64, 87);
            this.nUDTimeout.Maximum = new decimal(new int[] {
            25000,
            0,
            0,
            0});
            this.nUDTimeout.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nUDTimeout.Name = "nUDTimeout";
            this.nUDTimeout.Size = new System.Drawing.Size(63, 20);
            this.nUDTimeout.TabIndex = 21;
            this.nUDTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nUDTimeout.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(130, 91);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "(ms)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 26);
            this.label6.TabIndex = 22;
            this.label6.Text = "Active\r\n Time";
            // 
            // btnGetSValue
            // 
            this.btnGetSValue.Location = new System.Drawing.Point(169, 79);
            this.btnGetSValue.Name = "btnGetSValue";
            this.btnGetSValue.Size = new System.Drawing.Size(96, 32);
            this.btnGetSValue.TabIndex = 14;
            this.btnGetSValue.Text = "Get Value";
            this.btnGetSValue.UseVisualStyleBackColor = true;
            this.btnGetSValue.Click += new System.EventHandler(this.btnGetSValue_Click);
            // 
            // btnSetSValue
            // 
            this.btnSetSValue.Location = new System.Drawing.Point(169, 28);
            this.btnSetSValue.Name = "btnSetSValue";
            this.btnSetSValue.Size = new System.Drawing.Size(96, 32);
            this.btnSetSValue.TabIndex = 13;
            this.btnSetSValue.Text = "Set Value";
            this.btnSetSValue.UseVisualStyleBackColor = true;
            this.btnSetSValue.Click += new System.EventHandler(this.btnSetSValue_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbSetPOValue);
            this.groupBox4.Controls.Add(this.btnGetPOValue);
            this.groupBox4.Controls.Add(this.btnSetPOValue);
            this.groupBox4.Location = new System.Drawing.Point(9, 102);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(193, 129);
            this.groupBox4.TabIndex = 25;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Power On Value of DO";
            // 
            // cbSetPOValue
            // 
            this.cbSetPOValue.AutoSize = true;
            this.cbSetPOValue.Location = new System.Drawing.Point(16, 36);
            this.cbSetPOValue.Name = "cbSetPOValue";
            this.cbSetPOValue.Size = new System.Drawing.Size(59, 17);
            this.cbSetPOValue.TabIndex = 24;
            this.cbSetPOValue.Text = "Enable";
            this.cbSetPOValue.UseVisualStyleBackColor = true;
            // 
            // btnGetPOValue
            // 
            this.btnGetPOValue.Location = new System.Drawing.Point(79, 79);
            this.btnGetPOValue.Name = "btnGetPOValue";
            this.btnGetPOValue.Size = new System.Drawing.Size(96, 32);
            this.btnGetPOValue.TabIndex = 12;
            this.btnGetPOValue.Text = "Get Value";
            this.btnGetPOValue.UseVisualStyleBackColor = true;
            this.btnGetPOValue.Click += new System.EventHandler(this.btnGetPOValue_Click);
            // 
            // btnSetPOValue
            // 
            this.btnSetPOValue.Location = new System.Drawing.Point(79, 28);
            this.btnSetPOValue.Name = "btnSetPOValue";
            this.btnSetPOValue.Size = new System.Drawing.Size(96, 32);
            this.btnSetPOValue.TabIndex = 11;
            this.btnSetPOValue.Text = "Set Value";
            this.btnSetPOValue.UseVisualStyleBackColor = true;
            this.btnSetPOValue.Click += new System.EventHandler(this.btnSetPOValue_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(9, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(644, 87);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Digital Output";
            this.groupBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.groupBox2_MouseMove);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(569, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 23;
            this.label4.Text = "MSB (CH:15)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 58);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "LSB (CH:8)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(569, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "MSB (CH:7)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "LSB (CH:0)";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnGetRSSI);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtRSSI);
            this.groupBox1.Controls.Add(this.labPollInterval);
            this.groupBox1.Controls.Add(this.numPollInterval);
            this.groupBox1.Location = new System.Drawing.Point(21, 266);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(245, 119);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Display Setting";
            // 
            // btnGetRSSI
            // 
            this.btnGetRSSI.Location = new System.Drawing.Point(174, 77);
            this.btnGetRSSI.Name = "btnGetRSSI";
            this.btnGetRSSI.Size = new System.Drawing.Size(55, 25);
            this.btnGetRSSI.TabIndex = 12;
            this.btnGetRSSI.Text = "Get";
            this.btnGetRSSI.UseVisualStyleBackColor = true;
            this.btnGetRSSI.Click += new System.EventHandler(this.btnGetRSSI_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "RSSI Value";
            // 
            // txtRSSI
            // 
            this.txtRSSI.Enabled = false;
            this.txtRSSI.Location = new System.Drawing.Point(90, 78);
            this.txtRSSI.Name = "txtRSSI";
            this.txtRSSI.Size = new System.Drawing.Size(63, 20);
            this.txtRSSI.TabIndex = 19;
            // 
            // timerConnect
            // 
            this.timerConnect.Interval = 1000;
            this.timerConnect.Tick += new System.EventHandler(this.timerConnect_Tick);
            // 
            // timerReqCmd
            // 
            this.timerReqCmd.Enabled = true;
            this.timerReqCmd.Tick += new System.EventHandler(this.timerReqCmd_Tick);
            // 
            // timerRefreshCNTStatus
            // 
            this.timerRefreshCNTStatus.Enabled = true;
            this.timerRefreshCNTStatus.Interval = 1000;
            this.timerRefreshCNTStatus.Tick += new System.EventHandler(this.timerRefreshCNTStatus_Tick);
            // 
            // timerRefreshDataValue
            // 
            this.timerRefreshDataValue.Enabled = true;
            this.timerRefreshDataValue.Interval = 1000;
            this.timerRefreshDataValue.Tick += new System.EventHandler(this.timerRefreshDataValue_Tick);
            // 
            // btnConfig
            // 
            this.btnConfig.Location = new System.Drawing.Point(282, 23);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(96, 44);
            this.btnConfig.TabIndex = 3;
            this.btnConfig.Text = "Network\r\nConfiguration";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // lbLog
            // 
            this.lbLog.FormattingEnabled = true;
            this.lbLog.Location = new System.Drawing.Point(11, 23);
            this.lbLog.Name = "lbLog";
            this.lbLog.Size = new System.Drawing.Size(267, 82);
            this.lbLog.TabIndex = 10;
            // 
            // LogClr
            // 
            this.LogClr.Location = new System.Drawing.Point(282, 73);
            this.LogClr.Name = "LogClr";
            this.LogClr.Size = new System.Drawing.Size(96, 32);
            this.LogClr.TabIndex = 3;
            this.LogClr.Text = "Log Clear";
            this.LogClr.UseVisualStyleBackColor = true;
            this.LogClr.Click += new System.EventHandler(this.LogClr_Click);
            // 
            // RSSI_ImgLEDList
            // 
            this.RSSI_ImgLEDList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RSSI_ImgLEDList.ImageStream")));
            this.RSSI_ImgLEDList.TransparentColor = System.Drawing.Color.Transparent;
            this.RSSI_ImgLEDList.Images.SetKeyName(0, "LedB");
            this.RSSI_ImgLEDList.Images.SetKeyName(1, "LedR");
            this.RSSI_ImgLEDList.Images.SetKeyName(2, "LedY");
            this.RSSI_ImgLEDList.Images.SetKeyName(3, "LedG");
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnConfig);
            this.groupBox3.Controls.Add(this.lbLog);
            this.groupBox3.Controls.Add(this.LogClr);
            this.groupBox3.Location = new System.Drawing.Point(287, 266);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(388, 120);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "System";
            // 
            // DO_ImgLEDList
            // 
            this.DO_ImgLEDList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DO_ImgLEDList.ImageStream")));
            this.DO_ImgLEDList.TransparentColor = System.Drawing.Color.Transparent;
            this.DO_ImgLEDList.Images.SetKeyName(0, "LedB");
            this.DO_ImgLEDList.Images.SetKeyName(1, "LedR");
            this.DO_ImgLEDList.Images.SetKeyName(2, "LedY");
            this.DO_ImgLEDList.Images.SetKeyName(3, "LedG");
            // 
            // timerDOFlagReset
            // 
            this.timerDOFlagReset.Interval = 2000;
            this.timerDOFlagReset.Tick += new System.EventHandler(this.timerDOFlagReset_Tick);
            // 
            // DOStatus
            // 
            this.DOStatus.AutoSize = true;
            this.DOStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DOStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.DOStatus.Location = new System.Drawing.Point(295, 9);
            this.DOStatus.Name = "DOStatus";
            this.DOStatus.Size = new System.Drawing.Size(118, 16);
            this.DOStatus.TabIndex = 21;
            this.DOStatus.Text = "Power On Value";
            this.DOStatus.Visible = false;
            // 
            // formDiagnostic_2042
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 396);
            this.Controls.Add(this.DOStatus);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "formDiagnostic_2042";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WF-2042";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formDiagnostic_2042_FormClosed);
            this.Load += new System.EventHandler(this.formDiagnostic_2042_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numPollInterval)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTimeout)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label labPollInterval;
        private System.Windows.Forms.NumericUpDown numPollInterval;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Timer timerConnect;
        private System.Windows.Forms.Timer timerReqCmd;
        private System.Windows.Forms.Timer timerRefreshCNTStatus;
        private System.Windows.Forms.Timer timerRefreshDataValue;
        private System.Windows.Forms.Button btnConfig;
        private System.Windows.Forms.ListBox lbLog;
        private System.Windows.Forms.Button LogClr;
        private System.Windows.Forms.ImageList RSSI_ImgLEDList;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtRSSI;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ImageList DO_ImgLEDList;
        private System.Windows.Forms.Button btnGetRSSI;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnSetPOValue;
        private System.Windows.Forms.Button btnGetPOValue;
        private System.Windows.Forms.Button btnGetSValue;
        private System.Windows.Forms.Button btnSetSValue;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nUDTimeout;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btnPCConfig;
        private System.Windows.Forms.CheckBox cbSetSValue;
        private System.Windows.Forms.CheckBox cbSetPOValue;
        private System.Windows.Forms.Timer timerDOFlagReset;
        private System.Windows.Forms.Label DOStatus;
    }
}
