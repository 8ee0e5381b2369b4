/*
 * Dialog showing the module's address read-only and a Net ID list of 1 to 247; OK writes the
 * chosen ID into the DevicePar passed in, so the caller holding that object sees it without
 * copying back.
 */
using System;
using System.Windows.Forms;

namespace WF2KUtility
{
    /// <summary>
    /// Shows the module's IP address and sets the Modbus Net ID that the diagnostic window
    /// addresses its requests to.
    /// </summary>
    public class NetworkConfig : Form
    {
        DevicePar DP;

        public NetworkConfig(string ip, DevicePar DP, TCPSocket TCPSoc)
        {
            InitializeComponent();
            txtIPAddress.Text = ip;
            this.DP = DP;
        }

        private void NetworkConfig_Load(object sender, EventArgs e)
        {
            // Combo index 0 holds ID 1, as in the Net ID combos of PairConnection.
            cbxNetID.BeginUpdate();
            // 247 is the highest Modbus station address.
            for (int i = 1; i <= 247; i++)
            {
                cbxNetID.Items.Add(Convert.ToString(i));
            }
            cbxNetID.EndUpdate();
            // DP.NetID[0] must be 1 to 247 here: ID 1 selects index 0, ID 247 index 246.
            cbxNetID.SelectedIndex = DP.NetID[0] - 1;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Reverses the Load mapping, index 4 becoming ID 5; closing the window another way
            // skips this, so DP keeps its old ID.
            DP.NetID[0] = Convert.ToByte(cbxNetID.SelectedIndex + 1);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labIPAddress = new System.Windows.Forms.Label();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.labNetID = new System.Windows.Forms.Label();
            this.cbxNetID = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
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
            this.txtIPAddress.Location = new System.Drawing.Point(100, 12);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.ReadOnly = true;
            this.txtIPAddress.Size = new System.Drawing.Size(120, 20);
            this.txtIPAddress.TabIndex = 0;
            // 
            // labNetID
            // 
            this.labNetID.AutoSize = true;
            this.labNetID.Location = new System.Drawing.Point(12, 45);
            this.labNetID.Name = "labNetID";
            this.labNetID.Text = "Modbus Net ID";
            // 
            // cbxNetID
            // 
            this.cbxNetID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxNetID.Location = new System.Drawing.Point(100, 42);
            this.cbxNetID.Name = "cbxNetID";
            this.cbxNetID.Size = new System.Drawing.Size(120, 21);
            this.cbxNetID.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(100, 75);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // NetworkConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 115);
            this.Controls.Add(this.labIPAddress);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.labNetID);
            this.Controls.Add(this.cbxNetID);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Network Configuration";
            this.Load += new System.EventHandler(this.NetworkConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labIPAddress;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.Label labNetID;
        private System.Windows.Forms.ComboBox cbxNetID;
        private System.Windows.Forms.Button btnOK;
    }
}
