/*
 * Start window: reads the typed IP address and the chosen model and opens that model's diagnostic
 * window, passing it a new DevicePar and TCPSocket. It also holds column and list-position
 * constants for formDiagnostic_2026.
 */
using System;
using System.Windows.Forms;

namespace WF2KUtility
{
    /// <summary>
    /// The start window: it takes the module's IP address and model and opens that model's
    /// diagnostic window.
    /// </summary>
    public class MainForm : Form
    {
        // Columns of the AI list in formDiagnostic_2026: "Ch", "Type", "Value", "Ch Status".
        public const int IDX_COLUMN_TYPE = 1;
        public const int IDX_COLUMN_VALUE = 2;
        public const int IDX_COLUMN_CH_STATUS = 3;
        public const int NUM_DATACOLUMN = 3;

        /// <summary>
        /// Positions in the AO type list of formDiagnostic_2026.
        /// </summary>
        public enum AOIndex
        {
            /// <summary>
            /// The order matches the AO codes 0x30 to 0x35 of TypeCode, so a code minus 0x30 gives
            /// its position: V_0_10 (0x32) is 2.
            /// </summary>
            iIdx_mA_0_20 = 0,
            iIdx_mA_4_20,
            iIdx_V_0_10,
            iIdx_V_N10_P10,
            iIdx_V_0_5,
            iIdx_V_N5_P5
        }

        public MainForm()
        {
            InitializeComponent();
        }

        private void btnDiagnostic_Click(object sender, EventArgs e)
        {
            string ip = txtIPAddress.Text.Trim();
            // New objects on each click, so windows opened one after another do not share
            // parameters or a connection.
            DevicePar DP = new DevicePar();
            TCPSocket TCPSoc = new TCPSocket();

            // Cases follow the Items order set in InitializeComponent: 0 WF-2026, 1 WF-2042, 2
            // WF-2051.
            switch (cbxModule.SelectedIndex)
            {
                case 0:
                    new formDiagnostic_2026(ip, DP, TCPSoc).Show();
                    break;
                case 1:
                    new formDiagnostic_2042(ip, DP, TCPSoc).Show();
                    break;
                case 2:
                    new formDiagnostic_2051(ip, DP, TCPSoc).Show();
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.labIPAddress = new System.Windows.Forms.Label();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.labModule = new System.Windows.Forms.Label();
            this.cbxModule = new System.Windows.Forms.ComboBox();
            this.btnDiagnostic = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labIPAddress
            // 
            this.labIPAddress.AutoSize = true;
            this.labIPAddress.Location = new System.Drawing.Point(12, 15);
            this.labIPAddress.Name = "labIPAddress";
            this.labIPAddress.Text = "IP Address";
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(90, 12);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(130, 20);
            this.txtIPAddress.TabIndex = 0;
            // 
            // labModule
            // 
            this.labModule.AutoSize = true;
            this.labModule.Location = new System.Drawing.Point(12, 45);
            this.labModule.Name = "labModule";
            this.labModule.Text = "Module";
            // 
            // cbxModule
            // 
            this.cbxModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxModule.Items.AddRange(new object[] {
            "WF-2026",
            "WF-2042",
            "WF-2051"});
            this.cbxModule.Location = new System.Drawing.Point(90, 42);
            this.cbxModule.Name = "cbxModule";
            this.cbxModule.Size = new System.Drawing.Size(130, 21);
            this.cbxModule.TabIndex = 1;
            this.cbxModule.SelectedIndex = 0;
            // 
            // btnDiagnostic
            // 
            this.btnDiagnostic.Location = new System.Drawing.Point(90, 75);
            this.btnDiagnostic.Name = "btnDiagnostic";
            this.btnDiagnostic.Size = new System.Drawing.Size(130, 25);
            this.btnDiagnostic.TabIndex = 2;
            this.btnDiagnostic.Text = "Diagnostic";
            this.btnDiagnostic.UseVisualStyleBackColor = true;
            this.btnDiagnostic.Click += new System.EventHandler(this.btnDiagnostic_Click);
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnDiagnostic;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 115);
            this.Controls.Add(this.labIPAddress);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.labModule);
            this.Controls.Add(this.cbxModule);
            this.Controls.Add(this.btnDiagnostic);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WF-2000 Utility";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labIPAddress;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.Label labModule;
        private System.Windows.Forms.ComboBox cbxModule;
        private System.Windows.Forms.Button btnDiagnostic;
    }
}
