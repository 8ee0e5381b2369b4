/*
 * Reads and writes a device's I/O pair connection settings as one block of 15 16-bit registers
 * starting at register address 0xD3. It talks over either a serial port or the TCP socket held in
 * the shared TCPSocket object. The Load handler fills the selection lists and copies the shared
 * DevicePar values into the controls, clamping them to the control ranges. The read button sends
 * one function-3 request and copies the reply into DevicePar and then into the controls. The write
 * button copies the controls into DevicePar and sends two function-16 frames in turn, resending
 * the pair on serial CRC errors. Serial frames end with a CRC from Crc16, while TCP frames drop it
 * and carry a six-byte header whose last byte is the frame length; each button opens a closed COM
 * port itself and closes it again when IsOpenCOM is set.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;

namespace WF2KUtility
{
    /// <summary>
    /// This form is developed in order to provide user friendly interface to use WF-2000 Series.
    /// It reads and writes the I/O pair connection settings of a WF-2000 device over Wi-Fi or RS-232.
    /// </summary>
    public class PairConnection : Form
    {
        /// <summary>
        /// Identifies UDP Socket
        /// </summary>
        TUdpSocketHoster mTUdpSocketHoster;
        /// <summary>
        /// show connection states
        /// </summary>
        public bool bConnected = false;

        /// <summary>
        /// Shared parameter store: Load copies it into the controls, the read button fills it from
        /// the device reply, and the write button fills it from the controls before sending. Each
        /// setting sits at index 0 of its array, and PC_IPaddr[3] is the first octet, shown in the
        /// leftmost box tbIP3.
        /// </summary>
        DevicePar DP;
        /// <summary>
        /// Shared connection object. This form reads DirectConfig and bConnected, sends through
        /// SendBufer and TcpSocket, and replaces ReceiveBufer before each receive. On a failed
        /// write it closes TcpSocket, sets it to null and clears bConnected.
        /// </summary>
        TCPSocket TCPSoc;
        /// <summary>
        /// One-based COM port number, taken as the cbxCOM index plus one when a button is pressed,
        /// so index 0 is COM1.
        /// </summary>
        byte COMPort;
        /// <summary>
        /// Set only when this form opened the port itself. Both button handlers close the port and
        /// clear the flag before they return, so the port is held only for the length of one click.
        /// </summary>
        bool IsOpenCOM = false;

        public MainForm mMainForm = new MainForm();
        /// <summary>
        /// Created in the Load handler. Both button handlers use it to sign outgoing frames, and
        /// the serial paths also use it to check replies.
        /// </summary>
        public Crc16 mCrc16;
        private System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        private string _ipAddress;

        public PairConnection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the address, the shared parameters and the socket. Load reads DP and TCPSoc, so
        /// both must be set before the form is shown.
        /// </summary>
        public PairConnection(string ip, DevicePar DP, TCPSocket TCPSoc)
        {
            InitializeComponent();
            _ipAddress = ip;
            this.DP = DP;
            this.TCPSoc = TCPSoc;
        }

        /// <summary>
        /// Fills the selection lists and copies DP into the controls. When TCPSoc.DirectConfig is
        /// set, it ignores the stored IDs and address and starts with Net ID 1, RS-232 and the
        /// default address.
        /// </summary>
        private void PairConnection_Load(object sender, EventArgs e)
        {
            mTUdpSocketHoster = new TUdpSocketHoster(54321);
            mCrc16 = new Crc16();

            // Any nonzero PC_Enable byte checks the box.
            chbxIOPC.Checked = Convert.ToBoolean(DP.PC_Enable[0]);
            string[] szNetID;
            string[] szInterface;
            string[] szCOM;

            // Network ID
            szNetID = new string[247];
            // Entries run from "1" to "247", so a list index is always the Net ID minus one; for
            // example, Net ID 5 sits at index 4.
            for (Byte i = 0; i < szNetID.Length; i++)
            {
                szNetID[i] = Convert.ToString(i + 1);
            }
               
            SetComboBox(cbxNetID, szNetID);
            // Without direct configuration the list shows DP.NetID[0]; a stored ID of 1 selects
            // index 0.
            if (TCPSoc.DirectConfig) cbxNetID.SelectedIndex = 0;
            else cbxNetID.SelectedIndex = DP.NetID[0] - 1;
            // Interface
            szInterface = new string[2] { "Wi-Fi", "RS-232" };
            // Index 0 is Wi-Fi and index 1 is RS-232; the button handlers and
            // cbxInterface_SelectedIndexChanged test only for those two indexes.
            SetComboBox(cbxInterface, szInterface);
            if (TCPSoc.DirectConfig) cbxInterface.SelectedIndex = 1;
            else cbxInterface.SelectedIndex = 0;
            // COM

            szCOM = new string[32];
            // The list holds COM1 to COM32; the button handlers turn the selected index back into
            // a port number by adding one.
            for (Byte i = 0; i < szCOM.Length; i++)
            {
                szCOM[i] = "COM" + Convert.ToString(i + 1);
            }
            SetComboBox(cbxCOM, szCOM);
            cbxCOM.SelectedIndex = 0;

            // The port list is usable only when starting on RS-232; later changes come from
            // cbxInterface_SelectedIndexChanged.
            if (TCPSoc.DirectConfig) cbxCOM.Enabled = true;
            else cbxCOM.Enabled = false;
            
            // NetID
            for (Byte i = 0; i < szNetID.Length; i++)
            {
                // The same "1" to "247" list serves the Comm. Net ID, which is the station every
                // request is addressed to. cbxNetID instead holds the Remote Net ID value that is
                // written into the parameters.
                szNetID[i] = Convert.ToString(i + 1);
            }

            SetComboBox(cbxCommNetID, szNetID);
            if (TCPSoc.DirectConfig) cbxCommNetID.SelectedIndex = 0;
            else cbxCommNetID.SelectedIndex = DP.NetID[0] - 1;

            //IP
            if (TCPSoc.DirectConfig || DP.PC_IPaddr[0] == 0 || DP.PC_IPaddr[1] == 0 ||
                DP.PC_IPaddr[2] == 0 || DP.PC_IPaddr[3] == 0)
            {
                // Direct configuration, or a zero in any octet, counts as no stored address, so
                // the four boxes get fixed defaults; tbIP3 is the leftmost box.
                tbIP3.Text = "192";
                tbIP2.Text = "168";
                tbIP1.Text = "255";
                tbIP0.Text = "2";
            }
            else
            {
                // PC_IPaddr[0] goes to the rightmost box tbIP0 and PC_IPaddr[3] to the leftmost
                // box tbIP3.
                tbIP0.Text = DP.PC_IPaddr[0].ToString();
                tbIP1.Text = DP.PC_IPaddr[1].ToString();
                tbIP2.Text = DP.PC_IPaddr[2].ToString();
                tbIP3.Text = DP.PC_IPaddr[3].ToString();
            }

            // Values under 10000 ms are replaced by 10 s, the control minimum. Setting a
            // NumericUpDown below its minimum throws.
            if (DP.CommTimeOut[0] >= 10000)
            {
                // The device value is in milliseconds and the control is in seconds. For example,
                // 15000 ms shows as 15, and integer division drops any remainder, so 15500 ms also
                // shows as 15.
                UpDownCommTO.Value = (DP.CommTimeOut[0])/1000;
            }
            else
            {
                UpDownCommTO.Value = 10;
            }

            // Both base addresses go in unchanged; the controls allow 0 to 15.
            UpDownDO_BA.Value = DP.PC_DO_BA[0];
            UpDownDI_BA.Value = DP.PC_DI_BA[0];

            // A count of zero means none is stored, so a default is picked by module name: 16 for
            // WF-2042, 8 for WF-2055, 6 for WF-2060 and 1 otherwise. All of these lie within the
            // control range of 1 to 16.
            if (DP.PC_IOCount[0] > 0)
            {
                UpDownScanIOCount.Value = DP.PC_IOCount[0];
            }
            else
            {
                if (DP.ModuleName.Equals("WF-2042"))
                {
                    UpDownScanIOCount.Value = 16;
                }
                else if (DP.ModuleName.Equals("WF-2055"))
                {
                    UpDownScanIOCount.Value = 8;
                }
                else if (DP.ModuleName.Equals("WF-2060"))
                {
                    UpDownScanIOCount.Value = 6;
                }
                else
                {
                    UpDownScanIOCount.Value = 1;
                }
            }
            // The scan time control runs from 500 to 10000 ms, so a stored value below 500,
            // including 0, shows as 500.
            if (DP.PC_ScanTime[0] >= 500)
            {
                UpDownScanT.Value = DP.PC_ScanTime[0];
            }
            else
            {
                UpDownScanT.Value = 500;
            }
        }

        /// <summary>
        /// Replaces the list items with szItem between BeginUpdate and EndUpdate so the box redraws
        /// once, then selects the first item. An empty array leaves the box with no items and no
        /// selection. This also replaces the placeholder items the designer puts in the two Net ID
        /// lists.
        /// </summary>
        private void SetComboBox(ComboBox cbxToSet, string[] szItem)
        {
            cbxToSet.BeginUpdate();
            cbxToSet.Items.Clear();
            for (int i = 0; i < (szItem.Length); i++)
            {
                cbxToSet.Items.Add(szItem[i]);
            }
            if (cbxToSet.Items.Count > 0)
            {
                cbxToSet.SelectedIndex = 0;
            }
            cbxToSet.EndUpdate();
        }

        /// <summary>
        /// Runs every 2000 ms from tmCheckCnt. While the shared socket reports no connection, it
        /// moves the interface to RS-232, which enables the COM list through
        /// cbxInterface_SelectedIndexChanged; it never switches back to Wi-Fi.
        /// </summary>
        private void tmCheckCnt_Tick(object sender, EventArgs e)
        {
            if (!(TCPSoc.bConnected))
            {
                cbxInterface.SelectedIndex = 1;
            }
        }
        
        /// <summary>
        /// Reads the 15 pair-connection registers in one request and shows them. The while loop
        /// runs at most once because every path leaves it through a break, so Indx and j stay 0 and
        /// only the case-0 request is built.
        /// </summary>
        private void btRpar_Click(object sender, EventArgs e)
        {
            byte Indx = 0;
            byte j = 0;
            byte LocalNetID = 0;
            byte[] DTGBufer = new byte[32];
            byte[] RecBufer = new byte[255];
            byte[] TCP_CMD = new byte[8];
            byte[] crc = new byte[2];

            ushort rs = 0;
            ushort Length = 0;
            byte NG_Flag = 1;

            // The request is addressed to the Comm. Net ID, not to the Remote Net ID shown in
            // cbxNetID.
            LocalNetID = Convert.ToByte(cbxCommNetID.SelectedIndex + 1);

            if (cbxInterface.SelectedIndex == 1)
            {
                COMPort = Convert.ToByte(cbxCOM.SelectedIndex + 1);
                // A status of 0 leads to opening the port at 115200 baud, and a nonzero result
                // from Open_Com is reported as an error. If the status is nonzero and this form
                // owns the port, the port is closed and the flag cleared instead.
                if (UART_NET.UART.Get_Com_Status(COMPort) == 0)
                {
                    rs = UART_NET.UART.Open_Com(COMPort, 115200, 8, 0, 0);
                    if (rs > 0)
                    {
                        MessageBox.Show("Can't open COM" + Convert.ToString(COMPort) + "!", "Error", MessageBoxButtons.OK);
                    }
                    else
                    {
                        IsOpenCOM = true;
                    }
                }
                else
                {
                    if (IsOpenCOM)
                    {
                        UART_NET.UART.Close_Com(COMPort);
                        IsOpenCOM = false;
                    }
                    else
                    {
                        MessageBox.Show("Can't open COM" + Convert.ToString(COMPort) + "!", "Error", MessageBoxButtons.OK);
                    }
                }
            }
            else if (!(TCPSoc.bConnected)) 
            {
                MessageBox.Show("Wi-Fi Disconnected !", "Error", MessageBoxButtons.OK);
            }
            while (true)
            {

                // With neither an owned COM port nor a connected socket, nothing is sent and the
                // loop ends at its final break.
                if (IsOpenCOM || (TCPSoc.bConnected))
                {
                    switch (Indx)
                    {
                        // Request frame: station, function 3, start register 0x00D3 and count 15,
                        // then the CRC of those six bytes in the order BitConverter.GetBytes
                        // returns them. Length stays 6, and the serial send adds two for the CRC.
                        case 0:
                            Length = 6;
                            DTGBufer[j + 0] = LocalNetID;
                            DTGBufer[j + 1] = 0x03;
                            DTGBufer[j + 2] = 0x00;
                            DTGBufer[j + 3] = 0xD3;
                            DTGBufer[j + 4] = 0x00;
                            DTGBufer[j + 5] = 0x0F;                // read 15 words

                            crc = BitConverter.GetBytes(mCrc16.Start(DTGBufer, 0, Length));
                            DTGBufer[Length + 0] = crc[0];
                            DTGBufer[Length + 1] = crc[1];
                            Indx = 0;
                            break;
                        default: break;
                    }
                    if (cbxInterface.SelectedIndex == 1)
                    {
                        // The serial send covers all eight bytes, CRC included.
                        rs = UART_NET.UART.Send_Binary(COMPort, DTGBufer, Convert.ToInt16(Length + 2));
                    }
                    else
                    {
                        // TCP frames drop the CRC and carry a six-byte header of zeros except byte
                        // 5, which holds the frame length. For this request the socket gets 6 + 6
                        // = 12 bytes.
                        TCP_CMD[0] = 0x00;
                        TCP_CMD[1] = 0x00;
                        TCP_CMD[2] = 0x00;
                        TCP_CMD[3] = 0x00;
                        TCP_CMD[4] = 0x00;
                        TCP_CMD[5] = (byte)Length;

                        Array.Copy(TCP_CMD, 0, TCPSoc.SendBufer, 0, 6);
                        Array.Copy(DTGBufer, 0, TCPSoc.SendBufer, 6, Length);

                        try
                        {
                            // Any exception from Send becomes rs = 0 and is handled below like a
                            // failed serial send.
                            TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + Length, SocketFlags.None);
                            rs = 1;
                        }
                        catch
                        {
                            rs = 0;
                        }
                    }

                    if (rs == 0)
                    {
                        MessageBox.Show("Download Parameter Error.");
                        if (IsOpenCOM)
                        {
                            UART_NET.UART.Close_Com(COMPort);
                        }
                        NG_Flag = 0;
                        break;
                    }

                    if (cbxInterface.SelectedIndex == 1)
                    {
                        byte re_len = 0, d_num = 2;
                        Array.Clear(RecBufer, 0, 255);
                        // The expected reply is station, function and byte count (3 bytes), 15
                        // registers of two bytes each (30), and two CRC bytes: 15 * 2 + 5 = 35.
                        re_len = Convert.ToByte(Convert.ToByte(DTGBufer[5] * d_num) + 5);
                        rs = UART_NET.UART.Receive_Binary(COMPort, RecBufer, 500, re_len, ref Length);

                        if (rs == 0)
                        {
                            // For the 35-byte reply this covers bytes 0 to 32 and compares the
                            // result with bytes 33 and 34.
                            crc = BitConverter.GetBytes(mCrc16.Start(RecBufer, 0, re_len - 2));

                            // The CRC is taken over everything except the last two bytes.
                            if ((RecBufer[re_len - 2] != crc[0]) || (RecBufer[re_len - 1] != crc[1]))
                            {
                                MessageBox.Show("CRC Check Error");
                                NG_Flag = 0;
                                break;
                            }
                            else
                            {
                                if (Indx == 0)
                                {
                                    // Register data starts at byte 3, high byte first, so register
                                    // n has its low byte at 4 + 2n. Enable is register 0, scan
                                    // time register 1 (bytes 5 and 6), timeout register 3, Remote
                                    // Net ID register 5 (byte 14), base addresses registers 8 and
                                    // 9, I/O count register 10, and the octets registers 11 to 14.
                                    // Only low bytes are kept, except for the two times.
                                    DP.PC_Enable[0] = RecBufer[4];
                                    DP.PC_ScanTime[0] = (RecBufer[5] << 8) + RecBufer[6];
                                    DP.CommTimeOut[0] = (RecBufer[9] << 8) + RecBufer[10];
                                    DP.PC_NetID[0] = RecBufer[14];
                                    DP.PC_DO_BA[0] = RecBufer[20];
                                    DP.PC_DI_BA[0] = RecBufer[22];
                                    DP.PC_IOCount[0] = RecBufer[24];
                                    DP.PC_IPaddr[3] = RecBufer[26];
                                    DP.PC_IPaddr[2] = RecBufer[28];
                                    DP.PC_IPaddr[1] = RecBufer[30];
                                    DP.PC_IPaddr[0] = RecBufer[32];
                                }

                                if (Indx == 0)
                                {
                                    if (NG_Flag == 1)
                                    {
                                        // The cbxNetID index is the Net ID minus one. Count and
                                        // scan time are raised to their control minimum, so a
                                        // stored count of 0 shows as 1 and a 200 ms scan time
                                        // shows as 500.
                                        cbxNetID.SelectedIndex = DP.PC_NetID[0] - 1;
                                        tbIP0.Text = DP.PC_IPaddr[0].ToString();
                                        tbIP1.Text = DP.PC_IPaddr[1].ToString();
                                        tbIP2.Text = DP.PC_IPaddr[2].ToString();
                                        tbIP3.Text = DP.PC_IPaddr[3].ToString();

                                        UpDownDO_BA.Value = Convert.ToDecimal(DP.PC_DO_BA[0]);
                                        UpDownDI_BA.Value = Convert.ToDecimal(DP.PC_DI_BA[0]);
                                        UpDownScanIOCount.Value = Math.Max(Convert.ToDecimal(DP.PC_IOCount[0]), UpDownScanIOCount.Minimum);
                                        UpDownScanT.Value = Math.Max(Convert.ToDecimal(DP.PC_ScanTime[0]), UpDownScanT.Minimum);
                                        // The timeout is divided by 1000 in integers before the
                                        // compare, so 9999 ms gives 9 and shows as 10, the control
                                        // minimum.
                                        if (Convert.ToDecimal(DP.CommTimeOut[0] / 1000) >= 10)
                                        {
                                            UpDownCommTO.Value = Convert.ToDecimal(DP.CommTimeOut[0] / 1000);
                                        }
                                        else
                                        {
                                            UpDownCommTO.Value = 10;
                                        }
                                        chbxIOPC.Checked = Convert.ToBoolean(DP.PC_Enable[0]);

                                        // This break leaves the while loop, so the port is
                                        // released below.
                                        MessageBox.Show("Download Parameter OK");
                                        break;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Download Parameter Failure");
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Download Parameter Failure");
                            break;
                        }
                    }
                    else
                    {
                        // ss skips the six-byte header, so every field is read six bytes later
                        // than in the serial reply: station at 6, function at 7, and Enable at 4 +
                        // 6 = 10.
                        byte ss = 6;
                        // A fresh buffer for each receive keeps bytes from an earlier reply out of
                        // this one.
                        TCPSoc.ReceiveBufer = new byte[256];

                        try
                        {
                            // One Receive call fills the buffer, and the reply is parsed from it
                            // as it stands; the header bytes are not checked.
                            TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);

                            // The reply is accepted only if its station byte is the Comm. Net ID the
                            // request went to and its function byte is 3; no CRC is checked on this
                            // path.
                            if ((TCPSoc.ReceiveBufer[6]) == LocalNetID && (TCPSoc.ReceiveBufer[7]) == 3)
                            {
                                if (Indx == 0)
                                {
                                    DP.PC_Enable[0] = TCPSoc.ReceiveBufer[4 + ss];
                                    DP.PC_ScanTime[0] = (TCPSoc.ReceiveBufer[5 + ss] << 8) + TCPSoc.ReceiveBufer[6 + ss];
                                    DP.CommTimeOut[0] = (TCPSoc.ReceiveBufer[9 + ss] << 8) + TCPSoc.ReceiveBufer[10 + ss];
                                    DP.PC_NetID[0] = TCPSoc.ReceiveBufer[14 + ss];
                                    DP.PC_DO_BA[0] = TCPSoc.ReceiveBufer[20 + ss];
                                    DP.PC_DI_BA[0] = TCPSoc.ReceiveBufer[22 + ss];
                                    DP.PC_IOCount[0] = TCPSoc.ReceiveBufer[24 + ss];
                                    DP.PC_IPaddr[3] = TCPSoc.ReceiveBufer[26 + ss];
                                    DP.PC_IPaddr[2] = TCPSoc.ReceiveBufer[28 + ss];
                                    DP.PC_IPaddr[1] = TCPSoc.ReceiveBufer[30 + ss];
                                    DP.PC_IPaddr[0] = TCPSoc.ReceiveBufer[32 + ss];
                                }

                                if (Indx == 0)
                                {
                                    if (NG_Flag == 1)
                                    {
                                        cbxNetID.SelectedIndex = DP.PC_NetID[0] - 1;
                                        tbIP0.Text = DP.PC_IPaddr[0].ToString();
                                        tbIP1.Text = DP.PC_IPaddr[1].ToString();
                                        tbIP2.Text = DP.PC_IPaddr[2].ToString();
                                        tbIP3.Text = DP.PC_IPaddr[3].ToString();

                                        UpDownDO_BA.Value = Convert.ToDecimal(DP.PC_DO_BA[0]);
                                        UpDownDI_BA.Value = Convert.ToDecimal(DP.PC_DI_BA[0]);
                                        UpDownScanIOCount.Value = Math.Max(Convert.ToDecimal(DP.PC_IOCount[0]), UpDownScanIOCount.Minimum);
                                        UpDownScanT.Value = Math.Max(Convert.ToDecimal(DP.PC_ScanTime[0]), UpDownScanT.Minimum);
                                        if (Convert.ToDecimal(DP.CommTimeOut[0] / 1000) >= 10)
                                        {
                                            UpDownCommTO.Value = Convert.ToDecimal(DP.CommTimeOut[0] / 1000);
                                        }
                                        else
                                        {
                                            UpDownCommTO.Value = 10;
                                        }
                                        chbxIOPC.Checked = Convert.ToBoolean(DP.PC_Enable[0]);

                                        MessageBox.Show("Download Parameter OK");
                                        break;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Download Parameter Failure");
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show("Download Parameter Failure");
                                break;
                            }
                        }
                        catch
                        {
                            // After a socket error the message is shown, and control falls through
                            // to the loop's final break.
                            MessageBox.Show("Download Parameter Failure");
                        }
                    }
                }
                break;
            }
            // Releases a port this form opened, whichever path left the loop.
            if (IsOpenCOM)
            {
                UART_NET.UART.Close_Com(COMPort);
                IsOpenCOM = false;
            }
        }

        /// <summary>
        /// Writes the controls to the device as two frames sent in turn: a 15-register write at
        /// 0x00D3, then a one-register write at 0x00FF. Abort stops all sending when the port or
        /// socket is unavailable and ends the sequence on a hard error. NG_Flag clears when a reply
        /// does not match, which suppresses the final OK message.
        /// </summary>
        private void btWpar_Click(object sender, EventArgs e)
        {
            byte nd = 0;
            byte j = 0;
            byte LocalNetID = 0;
            byte[] DTGBufer = new byte[255];
            byte[] RecBufer = new byte[255];
            byte[] TCP_CMD = new byte[8];
            byte[] crc = new byte[2];
            ushort rs = 0, Length = 0;
            // Written into register 6 of the block; this form does not use it for its own
            // connection.
            ushort RemotePort = 502;
            byte NG_Flag = 1;
            // Counts CRC failures over the whole click and is never reset, so at most five resends
            // happen in total.
            byte RetryCount = 0;
            bool Abort = false;
            bool Resend;

            LocalNetID = Convert.ToByte(cbxCommNetID.SelectedIndex + 1);

            if (cbxInterface.SelectedIndex == 1)
            {
                COMPort = Convert.ToByte(cbxCOM.SelectedIndex + 1);
                if (UART_NET.UART.Get_Com_Status(COMPort) == 0)
                {
                    rs = UART_NET.UART.Open_Com(COMPort, 115200, 8, 0, 0);
                    if (rs > 0)
                    {
                        MessageBox.Show("Can't open COM" + Convert.ToString(COMPort) + "!", "Error", MessageBoxButtons.OK);
                        Abort = true;
                    }
                    else
                    {
                        IsOpenCOM = true;
                    }
                }
                else
                {
                    if (IsOpenCOM)
                    {
                        UART_NET.UART.Close_Com(COMPort);
                        IsOpenCOM = false;
                    }
                    else
                    {
                        MessageBox.Show("Can't open COM" + Convert.ToString(COMPort) + "!", "Error", MessageBoxButtons.OK);
                        Abort = true;
                    }
                }
            }
            else
            {
                if (!(TCPSoc.bConnected))
                {
                    MessageBox.Show("Wi-Fi Disconnected !", "Error", MessageBoxButtons.OK);
                    Abort = true;
                }
            }

            // Each pass of the outer loop starts the two-frame sequence from the first frame. The
            // loop repeats only when a serial CRC mismatch set Resend; otherwise the break below
            // ends it after one pass.
            while (!Abort)
            {
                nd = 0;
                Resend = false;
                do
                {
                    if (IsOpenCOM || (TCPSoc.bConnected))
                    {
                        // The controls are copied into DP before each frame, so DP holds the new
                        // values even if the write then fails. Convert.ToByte on the address boxes
                        // relies on tbIP3_KeyUp having kept each box a number from 0 to 255.
                        DP.PC_NetID[0] = Convert.ToByte(cbxNetID.SelectedIndex + 1);
                        DP.PC_Enable[0] = Convert.ToByte(chbxIOPC.Checked);
                        DP.PC_IPaddr[0] = Convert.ToByte(tbIP0.Text);
                        DP.PC_IPaddr[1] = Convert.ToByte(tbIP1.Text);
                        DP.PC_IPaddr[2] = Convert.ToByte(tbIP2.Text);
                        DP.PC_IPaddr[3] = Convert.ToByte(tbIP3.Text);
                        // Seconds become milliseconds; the control maximum of 60 gives 60000,
                        // which still fits the 16-bit register written below.
                        DP.CommTimeOut[0] = Convert.ToInt32(UpDownCommTO.Value) * 1000;
                        DP.PC_DO_BA[0] = Convert.ToByte(UpDownDO_BA.Value);
                        DP.PC_DI_BA[0] = Convert.ToByte(UpDownDI_BA.Value);
                        DP.PC_IOCount[0] = Convert.ToByte(UpDownScanIOCount.Value);
                        DP.PC_ScanTime[0] = Convert.ToInt32(UpDownScanT.Value);

                        switch (nd)
                        {
                            // Length 37 is 7 header bytes (station, function, start address,
                            // register count, byte count) plus 30 data bytes. That makes the count
                            // (37 - 7) / 2 = 15 and the byte count 30. The data follow the
                            // register order the read handler parses, with zeros in registers 2, 4
                            // and 7.
                            case 0:
                                Array.Clear(DTGBufer, 0, 255);
                                Length = 37;
                                j = 16;
                                DTGBufer[0 + 0] = LocalNetID;
                                DTGBufer[0 + 1] = j;
                                DTGBufer[0 + 2] = 0x00;
                                DTGBufer[0 + 3] = 0xD3;
                                DTGBufer[0 + 4] = 0x00;
                                DTGBufer[0 + 5] = Convert.ToByte((Length - 7) / 2);
                                DTGBufer[0 + 6] = Convert.ToByte(Length - 7);
                                DTGBufer[0 + 7] = 0x00;
                                DTGBufer[0 + 8] = DP.PC_Enable[0];
                                // Each 16-bit value is written high byte first.
                                DTGBufer[0 + 9] = Convert.ToByte((DP.PC_ScanTime[0] >> 8) & 0xff);
                                DTGBufer[0 + 10] = Convert.ToByte((DP.PC_ScanTime[0] & 0xff));
                                DTGBufer[0 + 11] = 0x00;
                                DTGBufer[0 + 12] = 0x00;
                                DTGBufer[0 + 13] = Convert.ToByte((DP.CommTimeOut[0] >> 8) & 0xff);
                                DTGBufer[0 + 14] = Convert.ToByte((DP.CommTimeOut[0] & 0xff));
                                DTGBufer[0 + 15] = 0x00;
                                DTGBufer[0 + 16] = 0x00;
                                DTGBufer[0 + 17] = 0x00;
                                DTGBufer[0 + 18] = DP.PC_NetID[0];
                                DTGBufer[0 + 19] = Convert.ToByte((RemotePort >> 8) & 0xff);
                                DTGBufer[0 + 20] = Convert.ToByte((RemotePort & 0xff));
                                DTGBufer[0 + 21] = 0x00;
                                DTGBufer[0 + 22] = 0x00;
                                DTGBufer[0 + 23] = 0x00;
                                DTGBufer[0 + 24] = DP.PC_DO_BA[0];
                                DTGBufer[0 + 25] = 0x00;
                                DTGBufer[0 + 26] = DP.PC_DI_BA[0];
                                DTGBufer[0 + 27] = 0x00;
                                DTGBufer[0 + 28] = DP.PC_IOCount[0];
                                DTGBufer[0 + 29] = 0x00;
                                DTGBufer[0 + 30] = DP.PC_IPaddr[3];
                                DTGBufer[0 + 31] = 0x00;
                                DTGBufer[0 + 32] = DP.PC_IPaddr[2];
                                DTGBufer[0 + 33] = 0x00;
                                DTGBufer[0 + 34] = DP.PC_IPaddr[1];
                                DTGBufer[0 + 35] = 0x00;
                                DTGBufer[0 + 36] = DP.PC_IPaddr[0];

                                crc = BitConverter.GetBytes(mCrc16.Start(DTGBufer, 0, Length));
                                DTGBufer[Length + 0] = crc[0];
                                DTGBufer[Length + 1] = crc[1];
                                // nd names the frame to send next, so after this frame the
                                // do-while repeats for frame 1.
                                nd = 1;
                                break;
                            // Second frame: Length 9 gives (9 - 7) / 2 = 1 register and a byte
                            // count of 2, holding the two constant bytes at 7 and 8. Setting nd
                            // back to 0 ends the do-while after this frame's reply.
                            case 1:
                                Array.Clear(DTGBufer, 0, 255);
                                Length = 9;
                                j = 16;

                                DTGBufer[0 + 0] = LocalNetID;
                                DTGBufer[0 + 1] = j;
                                DTGBufer[0 + 2] = 0x00;
                                DTGBufer[0 + 3] = 0xFF;
                                DTGBufer[0 + 4] = 0x00;
                                DTGBufer[0 + 5] = Convert.ToByte((Length - 7) / 2);
                                DTGBufer[0 + 6] = Convert.ToByte(Length - 7);
                                DTGBufer[0 + 7] = 0x50;
                                DTGBufer[0 + 8] = 0x49;

                                crc = BitConverter.GetBytes(mCrc16.Start(DTGBufer, 0, Length));
                                DTGBufer[Length + 0] = crc[0];
                                DTGBufer[Length + 1] = crc[1];
                                nd = 0;
                                break;
                        }

                        if (cbxInterface.SelectedIndex == 1)
                        {
                            // The serial send covers Length + 2 bytes: 39 for the first frame and
                            // 11 for the second.
                            rs = UART_NET.UART.Send_Binary(COMPort, DTGBufer, Convert.ToInt16(Length + 2));
                        }
                        else
                        {
                            // TCP sends the six-byte header plus the frame without its CRC; header
                            // byte 5 holds 37 or 9.
                            TCP_CMD[0] = 0x00;
                            TCP_CMD[1] = 0x00;
                            TCP_CMD[2] = 0x00;
                            TCP_CMD[3] = 0x00;
                            TCP_CMD[4] = 0x00;
                            TCP_CMD[5] = (byte)Length;

                            Array.Copy(TCP_CMD, 0, TCPSoc.SendBufer, 0, 6);
                            Array.Copy(DTGBufer, 0, TCPSoc.SendBufer, 6, Length);
                            try
                            {
                                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + Length, SocketFlags.None);
                                rs = 1;
                            }
                            catch
                            {
                                // A failed send tears down the shared socket and marks it
                                // disconnected. Later clicks in this form then report Wi-Fi as
                                // disconnected, and tmCheckCnt moves the interface to RS-232.
                                if (TCPSoc.TcpSocket != null)
                                {
                                    TCPSoc.TcpSocket.Shutdown(SocketShutdown.Both);
                                    TCPSoc.TcpSocket.Disconnect(false);
                                    TCPSoc.TcpSocket.Close();
                                    TCPSoc.TcpSocket = null;
                                    TCPSoc.bConnected = false;
                                }
                                rs = 0;
                            }
                        }

                        // A failed send sets both NG_Flag and Abort, and either one blocks the OK
                        // message.
                        if (rs == 0)
                        {
                            MessageBox.Show("Upload Parameter Error.");
                            if (IsOpenCOM)
                            {
                                UART_NET.UART.Close_Com(COMPort);
                            }
                            NG_Flag = 0;
                            Abort = true;
                            break;
                        }

                        if (cbxInterface.SelectedIndex == 1)
                        {
                            // A write reply is eight bytes: station, function, start address,
                            // register count and two CRC bytes.
                            byte re_len = 0;
                            // Wait response
                            re_len = 8;
                            Array.Clear(RecBufer, 0, 255);
                            rs = UART_NET.UART.Receive_Binary(COMPort, RecBufer, 500, re_len, ref Length);
                            if (rs == 0)
                            {
                                // The CRC covers the first six bytes and is compared with bytes 6
                                // and 7.
                                crc = BitConverter.GetBytes(mCrc16.Start(RecBufer, 0, re_len - 2));

                                if ((RecBufer[re_len - 2] != crc[0]) || (RecBufer[re_len - 1] != crc[1]))
                                {
                                    // On a mismatch, Resend breaks out of the do-while, and the
                                    // outer loop restarts at the first frame even if the bad reply
                                    // answered the second. The sixth mismatch in one click aborts.
                                    RetryCount++;
                                    if (RetryCount <= 5)
                                    {
                                        Resend = true;
                                        break;
                                    }
                                    else
                                    {
                                        MessageBox.Show("CRC Check Error");
                                        NG_Flag = 0;
                                        Abort = true;
                                        break;
                                    }
                                }
                                // In a do-while, continue jumps to the nd != 0 test. After the
                                // first frame's good reply nd is 1 and the second frame is sent;
                                // after the second, nd is 0 and the sequence ends.
                                continue;
                            }
                            else
                            {
                                NG_Flag = 0;      // Upload fail
                                MessageBox.Show("Upload Parameter Failure");
                                Abort = true;
                                break;
                            }
                        }
                        else
                        {
                            // A fresh receive buffer for each reply.
                            TCPSoc.ReceiveBufer = new byte[256];
                            try
                            {
                                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                                // The station byte is compared with the Comm. Net ID chosen for the
                                // request.
                                if ((TCPSoc.ReceiveBufer[6]) == LocalNetID && (TCPSoc.ReceiveBufer[7]) == 16)
                                {
                                    // nd has already moved on, so nd == 1 means the reply answers
                                    // the first frame and nd == 0 the second. Byte 9 is the low
                                    // byte of the echoed start address: six header bytes, then
                                    // station, function and the address high byte.
                                    if (nd == 1)    // Ans to 0xD3 CMD
                                    {
                                        if (TCPSoc.ReceiveBufer[9] != 0xD3)
                                        {
                                            // A wrong echo only clears NG_Flag; the sequence goes
                                            // on, and the final OK message is skipped.
                                            NG_Flag = 0;
                                        }
                                    }
                                    else if (nd == 0)  // Ans to 0xFF CMD
                                    {
                                        if (TCPSoc.ReceiveBufer[9] != 255)
                                        {
                                            NG_Flag = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    // A wrong station or function byte ends the write at once.
                                    NG_Flag = 0;
                                    MessageBox.Show("Upload Parameter Failure");
                                    Abort = true;
                                    break;
                                }
                            }
                            catch
                            {
                                // A receive error tears down the shared socket in the same way as
                                // a failed send.
                                if (TCPSoc.TcpSocket != null)
                                {
                                    TCPSoc.TcpSocket.Shutdown(SocketShutdown.Both);
                                    TCPSoc.TcpSocket.Disconnect(false);
                                    TCPSoc.TcpSocket.Close();
                                    TCPSoc.TcpSocket = null;
                                    TCPSoc.bConnected = false;
                                }
                                MessageBox.Show("Upload Parameter Failure");
                                Abort = true;
                                break;
                            }
                        }
                    }
                } while (nd != 0);
                if (!Resend)
                {
                    break;
                }
            }
            // OK is shown only when no step aborted and every TCP echo matched.
            if (!Abort && NG_Flag == 1)
            {
                MessageBox.Show("Upload Parameter OK");
            }
            // Releases a port this form opened; clearing the flag lets the next click open the
            // port again.
            if (IsOpenCOM)
            {
                UART_NET.UART.Close_Com(COMPort);
                IsOpenCOM = false;
            }
        }

        /// <summary>
        /// Shared KeyPress handler for all four IP boxes. It drops any character that is neither a
        /// digit nor a control key, so Backspace still works. With MaxLength 3, a box holds at most
        /// three digits.
        /// </summary>
        private void tbIP3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shared by all four IP boxes. It clamps each box to 0..255 and turns an empty box, or
        /// pasted text that is no number, into "0" so the parse here and in the write handler
        /// always gets a number.
        /// </summary>
        private void tbIP3_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox tbob = (TextBox)sender;
            int value;
            if (!int.TryParse(tbob.Text, out value))
            {
                tbob.Text = "0";
            }
            // Pasted text can still carry a sign, so "-5" becomes "0" here, and "300" becomes
            // "255" in the branch below.
            if (int.Parse(tbob.Text) < 0)
            {
                tbob.Text = "0";
            }
            else if (int.Parse(tbob.Text) > 255)
            {
                tbob.Text = "255";
            }
        }

        /// <summary>
        /// Wi-Fi (index 0) disables the COM list and RS-232 enables it. The handler fires on user
        /// changes and on the index changes made by Load and tmCheckCnt_Tick.
        /// </summary>
        private void cbxInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxInterface.SelectedIndex == 0)
            {
                cbxCOM.Enabled = false;
            }
            else
            {
                cbxCOM.Enabled = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The component container holds the two timers, so disposing it stops and releases
            // them before the form itself is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with three group boxes (Network, I/O Configuration, General), the value
        /// ranges of the numeric controls, and the handlers for the buttons, IP boxes and interface
        /// list. It also starts tmCheckCnt at a 2000 ms interval. Load and the read handler clamp
        /// values to the ranges set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PairConnection));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chbxIOPC = new System.Windows.Forms.CheckBox();
            this.UpDownCommTO = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxNetID = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbIP0 = new System.Windows.Forms.TextBox();
            this.tbIP3 = new System.Windows.Forms.TextBox();
            this.tbIP2 = new System.Windows.Forms.TextBox();
            this.tbIP1 = new System.Windows.Forms.TextBox();
            this.UpDownScanT = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.UpDownScanIOCount = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.UpDownDI_BA = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.UpDownDO_BA = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.tmSSIDSearch = new System.Windows.Forms.Timer(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbxCommNetID = new System.Windows.Forms.ComboBox();
            this.btRpar = new System.Windows.Forms.Button();
            this.btWpar = new System.Windows.Forms.Button();
            this.cbxInterface = new System.Windows.Forms.ComboBox();
            this.cbxCOM = new System.Windows.Forms.ComboBox();
            this.tmCheckCnt = new System.Windows.Forms.Timer(this.components);
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownCommTO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownScanT)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownScanIOCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownDI_BA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownDO_BA)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chbxIOPC);
            this.groupBox2.Controls.Add(this.UpDownCommTO);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cbxNetID);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.tbIP0);
            this.groupBox2.Controls.Add(this.tbIP3);
            this.groupBox2.Controls.Add(this.tbIP2);
            this.groupBox2.Controls.Add(this.tbIP1);
            this.groupBox2.Location = new System.Drawing.Point(12, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(277, 178);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Network";
            // 
            // chbxIOPC
            // 
            this.chbxIOPC.AutoSize = true;
            this.chbxIOPC.Location = new System.Drawing.Point(12, 29);
            this.chbxIOPC.Name = "chbxIOPC";
            this.chbxIOPC.Size = new System.Drawing.Size(156, 17);
            this.chbxIOPC.TabIndex = 69;
            this.chbxIOPC.Text = "Enable I/O Pair Connection";
            this.chbxIOPC.UseVisualStyleBackColor = true;
            // 
            // UpDownCommTO
            // 
            this.UpDownCommTO.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpDownCommTO.Location = new System.Drawing.Point(155, 140);
            this.UpDownCommTO.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.UpDownCommTO.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.UpDownCommTO.Name = "UpDownCommTO";
            this.UpDownCommTO.Size = new System.Drawing.Size(102, 22);
            this.UpDownCommTO.TabIndex = 64;
            this.UpDownCommTO.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UpDownCommTO.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 63;
            this.label1.Text = "Remote Net ID";
            // 
            // cbxNetID
            // 
            this.cbxNetID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxNetID.FormattingEnabled = true;
            this.cbxNetID.Items.AddRange(new object[] {
            "Static IP",
            "DHCP"});
            this.cbxNetID.Location = new System.Drawing.Point(119, 65);
            this.cbxNetID.Name = "cbxNetID";
            this.cbxNetID.Size = new System.Drawing.Size(138, 24);
            this.cbxNetID.TabIndex = 46;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 145);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(146, 13);
            this.label3.TabIndex = 60;
            this.label3.Text = "Communication Timeout (sec)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 107);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(98, 13);
            this.label5.TabIndex = 60;
            this.label5.Text = "Remote IP Address";
            // 
            // tbIP0
            // 
            this.tbIP0.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbIP0.Location = new System.Drawing.Point(227, 103);
            this.tbIP0.MaxLength = 3;
            this.tbIP0.Name = "tbIP0";
            this.tbIP0.Size = new System.Drawing.Size(30, 22);
            this.tbIP0.TabIndex = 50;
            this.tbIP0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbIP0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP3_KeyPress);
            this.tbIP0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbIP3_KeyUp);
            // 
            // tbIP3
            // 
            this.tbIP3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbIP3.Location = new System.Drawing.Point(119, 103);
            this.tbIP3.MaxLength = 3;
            this.tbIP3.Name = "tbIP3";
            this.tbIP3.Size = new System.Drawing.Size(30, 22);
            this.tbIP3.TabIndex = 47;
            this.tbIP3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbIP3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP3_KeyPress);
            this.tbIP3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbIP3_KeyUp);
            // 
            // tbIP2
            // 
            this.tbIP2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbIP2.Location = new System.Drawing.Point(155, 103);
            this.tbIP2.MaxLength = 3;
            this.tbIP2.Name = "tbIP2";
            this.tbIP2.Size = new System.Drawing.Size(30, 22);
            this.tbIP2.TabIndex = 48;
            this.tbIP2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbIP2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP3_KeyPress);
            this.tbIP2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbIP3_KeyUp);
            // 
            // tbIP1
            // 
            this.tbIP1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbIP1.Location = new System.Drawing.Point(191, 103);
            this.tbIP1.MaxLength = 3;
            this.tbIP1.Name = "tbIP1";
            this.tbIP1.Size = new System.Drawing.Size(30, 22);
            this.tbIP1.TabIndex = 49;
            this.tbIP1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbIP1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP3_KeyPress);
            this.tbIP1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbIP3_KeyUp);
            // 
            // UpDownScanT
            // 
            this.UpDownScanT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpDownScanT.Location = new System.Drawing.Point(158, 140);
            this.UpDownScanT.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.UpDownScanT.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.UpDownScanT.Name = "UpDownScanT";
            this.UpDownScanT.Size = new System.Drawing.Size(102, 22);
            this.UpDownScanT.TabIndex = 66;
            this.UpDownScanT.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UpDownScanT.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 65;
            this.label4.Text = "Scan Time (ms)";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.UpDownScanIOCount);
            this.groupBox1.Controls.Add(this.UpDownScanT);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.UpDownDI_BA);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.UpDownDO_BA);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(310, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(277, 178);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "I/O Configuration";
            // 
            // UpDownScanIOCount
            // 
            this.UpDownScanIOCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpDownScanIOCount.Location = new System.Drawing.Point(158, 102);
            this.UpDownScanIOCount.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.UpDownScanIOCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownScanIOCount.Name = "UpDownScanIOCount";
            this.UpDownScanIOCount.Size = new System.Drawing.Size(102, 22);
            this.UpDownScanIOCount.TabIndex = 71;
            this.UpDownScanIOCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UpDownScanIOCount.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 107);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(94, 13);
            this.label8.TabIndex = 70;
            this.label8.Text = "I/O Count Number";
            // 
            // UpDownDI_BA
            // 
            this.UpDownDI_BA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpDownDI_BA.Location = new System.Drawing.Point(158, 64);
            this.UpDownDI_BA.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.UpDownDI_BA.Name = "UpDownDI_BA";
            this.UpDownDI_BA.Size = new System.Drawing.Size(102, 22);
            this.UpDownDI_BA.TabIndex = 69;
            this.UpDownDI_BA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(126, 13);
            this.label6.TabIndex = 68;
            this.label6.Text = "Remote DI Base Address";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 31);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(120, 13);
            this.label7.TabIndex = 68;
            this.label7.Text = "Local DO Base Address";
            // 
            // UpDownDO_BA
            // 
            this.UpDownDO_BA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpDownDO_BA.Location = new System.Drawing.Point(158, 26);
            this.UpDownDO_BA.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.UpDownDO_BA.Name = "UpDownDO_BA";
            this.UpDownDO_BA.Size = new System.Drawing.Size(102, 22);
            this.UpDownDO_BA.TabIndex = 69;
            this.UpDownDO_BA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 13);
            this.label2.TabIndex = 68;
            this.label2.Text = "Local DO Base Address";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.cbxCommNetID);
            this.groupBox3.Controls.Add(this.btRpar);
            this.groupBox3.Controls.Add(this.btWpar);
            this.groupBox3.Controls.Add(this.cbxInterface);
            this.groupBox3.Controls.Add(this.cbxCOM);
            this.groupBox3.Location = new System.Drawing.Point(608, 9);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(277, 178);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "General";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(24, 31);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(73, 13);
            this.label11.TabIndex = 71;
            this.label11.Text = "Comm. Net ID";
            // 
            // cbxCommNetID
            // 
            this.cbxCommNetID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxCommNetID.FormattingEnabled = true;
            this.cbxCommNetID.Items.AddRange(new object[] {
            "Static IP",
            "DHCP"});
            this.cbxCommNetID.Location = new System.Drawing.Point(160, 27);
            this.cbxCommNetID.Name = "cbxCommNetID";
            this.cbxCommNetID.Size = new System.Drawing.Size(90, 24);
            this.cbxCommNetID.TabIndex = 70;
            // 
            // btRpar
            // 
            this.btRpar.Location = new System.Drawing.Point(160, 120);
            this.btRpar.Name = "btRpar";
            this.btRpar.Size = new System.Drawing.Size(90, 42);
            this.btRpar.TabIndex = 69;
            this.btRpar.Text = "Read Parameter";
            this.btRpar.UseVisualStyleBackColor = true;
            this.btRpar.Click += new System.EventHandler(this.btRpar_Click);
            // 
            // btWpar
            // 
            this.btWpar.Location = new System.Drawing.Point(26, 120);
            this.btWpar.Name = "btWpar";
            this.btWpar.Size = new System.Drawing.Size(90, 42);
            this.btWpar.TabIndex = 68;
            this.btWpar.Text = "Write Paramater";
            this.btWpar.UseVisualStyleBackColor = true;
            this.btWpar.Click += new System.EventHandler(this.btWpar_Click);
            // 
            // cbxInterface
            // 
            this.cbxInterface.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxInterface.FormattingEnabled = true;
            this.cbxInterface.Location = new System.Drawing.Point(26, 65);
            this.cbxInterface.Name = "cbxInterface";
            this.cbxInterface.Size = new System.Drawing.Size(90, 24);
            this.cbxInterface.TabIndex = 65;
            this.cbxInterface.SelectedIndexChanged += new System.EventHandler(this.cbxInterface_SelectedIndexChanged);
            // 
            // cbxCOM
            // 
            this.cbxCOM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxCOM.FormattingEnabled = true;
            this.cbxCOM.Location = new System.Drawing.Point(160, 65);
            this.cbxCOM.Name = "cbxCOM";
            this.cbxCOM.Size = new System.Drawing.Size(90, 24);
            this.cbxCOM.TabIndex = 64;
            // 
            // tmCheckCnt
            // 
            this.tmCheckCnt.Enabled = true;
            this.tmCheckCnt.Interval = 2000;
            this.tmCheckCnt.Tick += new System.EventHandler(this.tmCheckCnt_Tick);
            // 
            // PairConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(902, 201);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PairConnection";
            this.Text = "Pair Connection";
            this.Load += new System.EventHandler(this.PairConnection_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownCommTO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownScanT)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownScanIOCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownDI_BA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownDO_BA)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Owns the two timers; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Remote Net ID, written to register 5; its index is the ID minus one.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxNetID;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbIP0;
        /// <summary>
        /// Leftmost address box, bound to PC_IPaddr[3]; tbIP2, tbIP1 and tbIP0 follow to the right.
        /// </summary>
        private System.Windows.Forms.TextBox tbIP3;
        private System.Windows.Forms.TextBox tbIP2;
        private System.Windows.Forms.TextBox tbIP1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Timer tmSSIDSearch;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Index 0 is Wi-Fi and index 1 is RS-232.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxInterface;
        private System.Windows.Forms.ComboBox cbxCOM;
        private System.Windows.Forms.Button btRpar;
        private System.Windows.Forms.Button btWpar;
        /// <summary>
        /// Enabled in the designer, so tmCheckCnt_Tick runs every two seconds while the form
        /// exists.
        /// </summary>
        private System.Windows.Forms.Timer tmCheckCnt;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Station address used in every request frame and checked against the station byte of TCP
        /// replies.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxCommNetID;
        /// <summary>
        /// Timeout in seconds, from 10 to 60.
        /// </summary>
        private System.Windows.Forms.NumericUpDown UpDownCommTO;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Scan time in milliseconds, from 500 to 10000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown UpDownScanT;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Local DO base address, from 0 to 15, written as the low byte of register 8.
        /// </summary>
        private System.Windows.Forms.NumericUpDown UpDownDO_BA;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Remote DI base address, from 0 to 15, written as the low byte of register 9.
        /// </summary>
        private System.Windows.Forms.NumericUpDown UpDownDI_BA;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// I/O count, from 1 to 16, written as the low byte of register 10.
        /// </summary>
        private System.Windows.Forms.NumericUpDown UpDownScanIOCount;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Mirrors PC_Enable: a checked box sends 1 and an unchecked box sends 0.
        /// </summary>
        private System.Windows.Forms.CheckBox chbxIOPC;
    }
}
