/*
 * Runs a diagnostic window for a 16-channel digital-output module over Modbus TCP, using a
 * TCPSocket that the caller passes in and shares with the configuration dialogs. A background
 * thread reconnects the socket once a second whenever TCPSoc.bConnected is false. WinForms timers
 * poll the coil status into DOValue, redraw the output LEDs from it, and show the link state in
 * the title. Button and LED-click handlers each pause the poll timer, do one or two blocking
 * send/receive exchanges on the same socket, and restart polling on every exit path. DOImageFlag
 * switches the LED row between live outputs and a stored power-on or safe pattern for one tick of
 * timerDOFlagReset, and ReadERIndex turns repeated poll failures into a cleared bConnected, which
 * the reconnect thread then acts on.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO.Ports;
using System.Threading;
using UART_NET;

namespace WF2KUtility
{
    public partial class formDiagnostic_2042 : Form
    {
        /// <summary>
        /// Sets the length of the DO picture-box array, the bound of every LED loop, and the coil
        /// count sent by the poll. With 16 channels the poll reply carries 2 data bytes.
        /// </summary>
        private static byte DOTotalCH = 16;

        /// <summary>
        /// Indices into both image lists. The designer keys them LedB, LedR, LedY and LedG at
        /// positions 0 to 3, so the enum order must match.
        /// </summary>
        public enum ImgList
        {
            LED_Black,
            LED_Red,
            LED_Yellow,
            LED_Green,
        }

        /// <summary>
        /// Signature ThreadUI uses to re-invoke itself on the UI thread.
        /// </summary>
        private delegate void UICallBack(string myStr, Control ctl);

        /// <summary>
        /// Modal dialogs opened by the configuration buttons. Each is created, shown and disposed
        /// within one click.
        /// </summary>
        private NetworkConfig Diagnostic_NetworkConfig;
        private PairConnection Diagnostic_PairConnection;

        /// <summary>
        /// Live coil states from the last good poll reply: index 0 holds channels 0-7 and index 1
        /// holds channels 8-15, bit n being channel n. The LED refresh, the click toggle and both
        /// Set buttons read it.
        /// </summary>
        private byte[] DOValue;  
        /// <summary>
        /// Filled only by the FC 2 branch of SendModbusReqCMD, in the same two-byte layout as
        /// DOValue.
        /// </summary>
        private byte[] DIValue;  
        /// <summary>
        /// Channel of the LED the mouse last moved over. DOPB_Click uses it to pick the coil, so a
        /// click acts on the channel recorded by the preceding MouseMove.
        /// </summary>
        private short DOPB_NowTag = 0;
        /// <summary>
        /// Set to 1 or 2 by the Get buttons and back to 0 by timerDOFlagReset_Tick.
        /// </summary>
        private byte DOImageFlag = 0; // 0:normal, 1:DO Power On Val. 2:DO Safe Val.
        /// <summary>
        /// Runs ConnectToTCP as a background thread, so it does not keep the process alive after
        /// the window closes.
        /// </summary>
        private Thread Thread_CntToTCP;
        /// <summary>
        /// Counts poll exchanges that threw, and is reset by any reply that passes the header
        /// check. When it passes 20, the poll marks the link down.
        /// </summary>
        private byte ReadERIndex = 0;
        
        private string _ipAddress;
        /// <summary>
        /// Shared with the caller and with the dialogs this form opens. DP supplies the unit id and
        /// holds the power-on and safe-value fields, and TCPSoc owns the socket, its buffers and
        /// the bConnected flag.
        /// </summary>
        private DevicePar DP;
        private TCPSocket TCPSoc;
        private PublicFun PubFun;

        /// <summary>
        /// Signal-strength LEDs. Load fills indices 0-2, and DisplayRSSI uses only those three.
        /// </summary>
        public PictureBox[] RSSI;
        /// <summary>
        /// One LED per output channel, created in Load and indexed by channel number.
        /// </summary>
        public PictureBox[] DO;

        /// <summary>
        /// Assigns none of _ipAddress, DP or TCPSoc, which the handlers and the connect thread
        /// read.
        /// </summary>
        public formDiagnostic_2042()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The ip is used both to open the socket and in the window titles.
        /// </summary>
        public formDiagnostic_2042(string ip, DevicePar DP, TCPSocket TCPSoc)
        {
            InitializeComponent();
            _ipAddress = ip;
            this.DP = DP;
            this.TCPSoc = TCPSoc;
        }

        /// <summary>
        /// Builds the LEDs and data buffers that the timer handlers index, then starts the
        /// reconnect thread.
        /// </summary>
        private void formDiagnostic_2042_Load(object sender, EventArgs e)
        {
            RSSI = new PictureBox[4];
            DO = new PictureBox[DOTotalCH];

            PubFun = new PublicFun();
            DOValue = new byte[2];
            DIValue = new byte[2];

            // Create RSSI PictureBox
            for (byte i = 0; i < 3; i++)
            {
                // LEDs sit 30 px apart from x = 155 on the poll-interval row: 155, 185 and 215.
                RSSI[i] = new PictureBox();
                RSSI[i].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[i].Location = new System.Drawing.Point(155 + (30 * i), 22);
                RSSI[i].Size = new System.Drawing.Size(24, 24);
                RSSI[i].Tag = i;
                RSSI[i].BringToFront();
                this.groupBox1.Controls.Add(RSSI[i]);
            }

            // Create DO PictureBox
            for (byte i = 0; i < DOTotalCH; i++)
            {
                DO[i] = new PictureBox();
                DO[i].Image = DO_ImgLEDList.Images[(int)ImgList.LED_Black];

                if (i < 8)
                {
                    // Channels 0-7 go on the upper row (y = 17) and 8-15 on the lower row (y =
                    // 52), each stepping 65 px from x = 65. For example, channel 10 lands at x =
                    // 65 + 65·2 = 195 on the lower row.
                    DO[i].Location = new System.Drawing.Point(65 + (65 * i), 17);
                }
                else
                {
                    DO[i].Location = new System.Drawing.Point(65 + (65 * (i - 8)), 52);
                }
                DO[i].Size = new System.Drawing.Size(48, 24);
                DO[i].Tag = i;
                DO[i].BringToFront();
                DO[i].Tag = i;
                // MouseMove records the channel for the click handler and shows the hand cursor.
                // groupBox2_MouseMove sets the cursor back once the pointer is over the group box
                // itself.
                DO[i].MouseMove += new System.Windows.Forms.MouseEventHandler(this.DOPB_MouseMove);
                DO[i].Click += new System.EventHandler(this.DOPB_Click);
                this.groupBox2.Controls.Add(DO[i]);
            }

            // timerReqCmd has no Interval set in the designer, so it keeps the WinForms default of
            // 100 ms. This replaces the designer's 1000 in the box with 100, its minimum, and the
            // ValueChanged handler writes the same value back.
            numPollInterval.Value = timerReqCmd.Interval;
            timerConnect.Enabled = true;

            // The thread keeps trying to connect in the background, so the window appears without
            // waiting for the link.
            Thread_CntToTCP = new Thread(new ThreadStart(this.ConnectToTCP));
            Thread_CntToTCP.IsBackground = true;
            Thread_CntToTCP.Start();
        }

        private void timerConnect_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs each time the pointer moves over a DO LED. The Tag holds the channel index set in
        /// Load.
        /// </summary>
        protected void DOPB_MouseMove(object sender, EventArgs e)
        {
            PictureBox tmp;
            tmp = (PictureBox)sender;
            DOPB_NowTag = System.Convert.ToInt16(tmp.Tag);
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Toggles one coil with Modbus function 5 (write single coil). The new state is the
        /// inverse of the bit last polled into DOValue, so the LED changes only after the next poll
        /// and refresh.
        /// </summary>
        protected void DOPB_Click(object sender, EventArgs e)
        {
            byte ReqDataLength = 0;
            byte FC = 0;
            byte OutputValue = 0;

            byte[] ReqData = new byte[255];
            byte[] AP_Header = new byte[8];

            // Polling is paused for this exchange, and every exit path below restarts it.
            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;

            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            // The PDU is unit id, function code, a two-byte coil address and a two-byte value, six
            // bytes in all.
            Array.Clear(ReqData, 0, 255);
            ReqDataLength = 6;
            FC = 5;

            // Example: with DOValue[0] = 0x05 and channel 2, (0x05 >> 2) & 1 = 1, so the coil is
            // on and 0x0000 is sent to turn it off. Channels 8-15 test DOValue[1] shifted by
            // channel − 8.
            if (DOPB_NowTag < 8)
            {
                if (((DOValue[0] >> DOPB_NowTag) & 0x01) != 0x01)
                {
                    OutputValue = 0xff;
                }
                else
                {
                    OutputValue = 0;
                }
            }
            else
            {
                if (((DOValue[1] >> (DOPB_NowTag - 8)) & 0x01) != 0x01)
                {
                    OutputValue = 0xff;
                }
                else
                {
                    OutputValue = 0;
                }
            }

            // Modbus TCP header: the transaction and protocol ids are left at zero, and bytes 4-5
            // give the length of what follows, here 6.
            AP_Header[0] = 0x00;
            AP_Header[1] = 0x00;
            AP_Header[2] = 0x00;
            AP_Header[3] = 0x00;
            AP_Header[4] = 0x00;
            AP_Header[5] = ReqDataLength;

            ReqData[0] = DP.NetID[0];
            ReqData[1] = FC;
            // The channel index is the coil address, sent high byte first.
            ReqData[2] = Convert.ToByte((DOPB_NowTag >> 8) & 0xFF);
            ReqData[3] = Convert.ToByte(DOPB_NowTag & 0xFF);
            // Function 5 takes 0xFF00 for on and 0x0000 for off, so the low byte stays zero.
            ReqData[4] = OutputValue;
            ReqData[5] = 0;

            Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, ReqDataLength);

            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataLength, SocketFlags.None);
            }
            catch
            {
                PutMeesageToLog("Digital Output Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            // A fresh 256-byte buffer, so no bytes from an earlier reply remain at the offsets
            // checked below.
            TCPSoc.ReceiveBufer = new byte[256];
            try
            {
                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                // Function 5 echoes the request, so byte 10 is the high byte of the written value
                // and should equal OutputValue.
                if (TCPSoc.ReceiveBufer[6] != DP.NetID[0] || TCPSoc.ReceiveBufer[7] != FC || TCPSoc.ReceiveBufer[10] != OutputValue)
                {
                    PutMeesageToLog("Digital Output Error !");
                    timerReqCmd.Start();
                    timerReqCmd.Enabled = true;
                    return;
                }
            }
            catch
            {
                // A receive exception is logged and execution falls through to restart polling.
                PutMeesageToLog("Digital Output Error !");
            }

            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// Polling stops first so that no tick uses the socket while it is closing. The connect
        /// thread is aborted next, so it cannot reopen the link once bConnected has been cleared.
        /// </summary>
        private void formDiagnostic_2042_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerReqCmd.Enabled = false;

            if (null != Thread_CntToTCP && Thread_CntToTCP.IsAlive)
            {
                Thread_CntToTCP.Abort();
            }

            if (TCPSoc.bConnected)
            {
                try
                {
                    // The socket is shut down in both directions and then closed. If any step
                    // throws, it is still closed and the flag is still cleared.
                    TCPSoc.TcpSocket.Shutdown(SocketShutdown.Both);
                    TCPSoc.TcpSocket.Disconnect(false);
                    TCPSoc.TcpSocket.Close();
                    TCPSoc.bConnected = false;
                }
                catch
                {
                    TCPSoc.TcpSocket.Close();
                    TCPSoc.bConnected = false;
                }
            }
        }

        /// <summary>
        /// Sends a read of Count bits starting at RefNum with function 1 (coils) or 2 (discrete
        /// inputs) and stores the two data bytes of a matching reply. Any other function code sends
        /// nothing. RefNum and Count are bytes, so their high bytes go out as zero.
        /// </summary>
        private void SendModbusReqCMD(byte FC, byte RefNum, byte Count)
        {
            byte[] AP_Header = new byte[6];           // Application Protocol Header
            byte[] ReqData = new byte[8];             // ADI:1 Bytes, FC:1 Bytes, Starting Address:2 Bytes, Quantity of Registers:2Bytes

            // This method allocates the send buffer itself. The other senders in this class copy
            // into whatever buffer TCPSoc.SendBufer already holds.
            TCPSoc.SendBufer = new byte[255];

            switch (FC)
            {
                // Example: the poll calls this with FC 1, address 0 and count 16, which sends 00
                // 00 00 00 00 06 followed by NetID, 01, 00 00, 00 10.
                case 1:     // Read Coil Status (DO)
                    AP_Header[0] = 0x00;
                    AP_Header[1] = 0x00;
                    AP_Header[2] = 0x00;
                    AP_Header[3] = 0x00;
                    AP_Header[4] = 0x00;
                    AP_Header[5] = 0x06;

                    ReqData[0] = DP.NetID[0];
                    ReqData[1] = FC;
                    ReqData[2] = Convert.ToByte((RefNum >> 8) & 0xFF);
                    ReqData[3] = Convert.ToByte(RefNum & 0xFF);
                    ReqData[4] = Convert.ToByte((Count >> 8) & 0xFF);
                    ReqData[5] = Convert.ToByte(Count & 0xFF);

                    Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
                    Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, 6);
                    try
                    {
                        TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 12, SocketFlags.None);
                        TCPSoc.ReceiveBufer = new byte[256];
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        // A reply is accepted only if its unit id and function match and its byte
                        // count is 2, which is what a 16-bit read returns. Data bytes 9 and 10
                        // then become channels 0-7 and 8-15.
                        if (TCPSoc.ReceiveBufer[6] == DP.NetID[0] && TCPSoc.ReceiveBufer[7] == FC && TCPSoc.ReceiveBufer[8] == 0x02)
                        {
                            DOValue[0] = TCPSoc.ReceiveBufer[9];
                            DOValue[1] = TCPSoc.ReceiveBufer[10];
                            ReadERIndex = 0;
                        }
                    }
                    catch
                    {
                        // Only exceptions are counted here. A reply that fails the check neither
                        // counts nor resets the counter.
                        ReadERIndex++;
                    }
                    break;
                // Same frame as FC 1, with the data stored in DIValue.
                case 2:      // Read Input Status (DI)
                    AP_Header[0] = 0x00;
                    AP_Header[1] = 0x00;
                    AP_Header[2] = 0x00;
                    AP_Header[3] = 0x00;
                    AP_Header[4] = 0x00;
                    AP_Header[5] = 0x06;

                    ReqData[0] = DP.NetID[0];
                    ReqData[1] = FC;
                    ReqData[2] = Convert.ToByte((RefNum >> 8) & 0xFF);
                    ReqData[3] = Convert.ToByte(RefNum & 0xFF);
                    ReqData[4] = Convert.ToByte((Count >> 8) & 0xFF);
                    ReqData[5] = Convert.ToByte(Count & 0xFF);

                    Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
                    Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, 6);
                    try
                    {
                        TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 12, SocketFlags.None);
                        TCPSoc.ReceiveBufer = new byte[256];
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        if (TCPSoc.ReceiveBufer[6] == DP.NetID[0] && TCPSoc.ReceiveBufer[7] == FC && TCPSoc.ReceiveBufer[8] == 0x02)
                        {
                            DIValue[0] = TCPSoc.ReceiveBufer[9];
                            DIValue[1] = TCPSoc.ReceiveBufer[10];
                            ReadERIndex = 0;
                        }
                    }
                    catch
                    {
                        ReadERIndex++;
                    }
                    break;
                default:
                    break;
            }
            // More than 20 failures in a row, so the 21st, clears bConnected. At the 100 ms
            // default interval that takes at least about 2 s, and at the 5000 ms maximum about 105
            // s. ConnectToTCP then reconnects.
            if (ReadERIndex > 20)
            {
                TCPSoc.bConnected = false;
                ReadERIndex = 0;
            }
        }

        /// <summary>
        /// Each tick polls the 16 coils, but only while the link is marked up.
        /// </summary>
        private void timerReqCmd_Tick(object sender, EventArgs e)
        {
            if (TCPSoc.bConnected)
            {
                SendModbusReqCMD(1, 0, DOTotalCH);
            }
        }

        /// <summary>
        /// The box limits the poll interval to 100-5000 ms.
        /// </summary>
        private void numPollInterval_ValueChanged(object sender, EventArgs e)
        {
            timerReqCmd.Interval = Convert.ToInt32(numPollInterval.Value);
        }

        /// <summary>
        /// True when bit bitNumber of b is set. For example, GetBit(0x05, 2) is true and
        /// GetBit(0x05, 1) is false.
        /// </summary>
        private static bool GetBit(byte b, int bitNumber)
        {
            return (b & (1 << bitNumber)) != 0;
        }

        /// <summary>
        /// Runs once a second. Mode 0 draws the live outputs, and modes 1 and 2 draw the stored
        /// pattern in DP and show a caption naming it.
        /// </summary>
        private void timerRefreshDataValue_Tick(object sender, EventArgs e)
        {
            switch (DOImageFlag)
            {
                case 0:
                    RefreshDOValue();
                    break;
                case 1:
                    RefreshDOConfigValue(DP.DO_PWROnValue[0], DP.DO_PWROnValue[1]);
                    DOStatus.Text = "Power On Value";
                    DOStatus.Visible = true;
                    break;
                case 2: 
                    RefreshDOConfigValue(DP.DO_SafeValue[0], DP.DO_SafeValue[1]);
                    DOStatus.Text = "Safe Value";
                    DOStatus.Visible = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A set bit draws a red LED and a clear bit a black one, with the same byte and bit split
        /// as DOValue.
        /// </summary>
        private void RefreshDOValue()
        {
            byte i;

            for (i = 0; i < DOTotalCH; i++)
            {
                if (i < 8)
                {
                    if (((DOValue[0] >> i) & 0x01) != 0x01)
                    {
                        DO[i].Image = DO_ImgLEDList.Images[(int)ImgList.LED_Black];
                    }
                    else
                    {
                        DO[i].Image = DO_ImgLEDList.Images[(int)ImgList.LED_Red];
                    }
                }
                else
                {
                    if (((DOValue[1] >> (i - 8)) & 0x01) != 0x01)
                    {
                        DO[i].Image = DO_ImgLEDList.Images[(int)ImgList.LED_Black];
                    }
                    else
                    {
                        DO[i].Image = DO_ImgLEDList.Images[(int)ImgList.LED_Red];
                    }
                }
            }
        }

        /// <summary>
        /// Draws a stored pattern in yellow instead of red. For example, bValueL = 0x81 lights
        /// channels 0 and 7.
        /// </summary>
        private void RefreshDOConfigValue(byte bValueL, byte bValueH)
        {
            byte i;

            for (i = 0; i < DOTotalCH; i++)
            {
                if (i < 8)
                {
                    if (((bValueL >> i) & 0x01) != 0x01)
                    {
                        DO[i].Image = DO_ImgLEDList.Images[(int)ImgList.LED_Black];
                    }
                    else
                    {
                        DO[i].Image = DO_ImgLEDList.Images[(int)ImgList.LED_Yellow];
                    }
                }
                else
                {
                    if (((bValueH >> (i - 8)) & 0x01) != 0x01)
                    {
                        DO[i].Image = DO_ImgLEDList.Images[(int)ImgList.LED_Black];
                    }
                    else
                    {
                        DO[i].Image = DO_ImgLEDList.Images[(int)ImgList.LED_Yellow];
                    }
                }
            }
        }

        /// <summary>
        /// Polling and LED refresh are paused while the modal dialog uses the shared socket. Both
        /// resume after it closes.
        /// </summary>
        private void btnConfig_Click(object sender, EventArgs e)
        {
            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            timerRefreshDataValue.Enabled = false;
            // Cleared before the dialog opens, which uses the same TCPSocket object.
            TCPSoc.DirectConfig = false;
            Diagnostic_NetworkConfig = new NetworkConfig(this._ipAddress, DP, TCPSoc);
            Diagnostic_NetworkConfig.Text = "WF-2042 NetworkConfig (" + this._ipAddress + ")";
            // ShowDialog blocks until the dialog closes, so the timers stay off for its whole
            // life.
            Diagnostic_NetworkConfig.ShowDialog();
            Diagnostic_NetworkConfig.Dispose();
            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
            timerRefreshDataValue.Enabled = true;
        }

        /// <summary>
        /// Reconnect loop: once a second it calls TCP_connection whenever bConnected is false. Any
        /// exception ends the loop and the thread, and nothing in this class starts it again.
        /// </summary>
        private void ConnectToTCP()
        {
            // Tells the runtime host that an abort or failure inside this region may affect the
            // rest of the application domain.
            System.Threading.Thread.BeginCriticalRegion(); 
            while(true)
            {
               
                try
                {
                    // It does nothing while the link is up. The poll failure counter and the close
                    // handler clear the flag that brings it back here.
                    if (!TCPSoc.bConnected)
                    {
                        TCPSoc.TCP_connection(this._ipAddress);
                    }
                }
                catch (System.Exception)
                {
                    break;
                }
                
                // The one-second sleep sets the retry rate after a lost link.
                System.Threading.Thread.Sleep(1000);
            }
            System.Threading.Thread.EndCriticalRegion();

        }
        /// <summary>
        /// Sets a control's text from any thread. Off the UI thread, it calls itself again through
        /// Invoke, which blocks until the UI thread has run it.
        /// </summary>
        private void ThreadUI(String Str, Control ctl)
        {
            if (InvokeRequired)
            {

                UICallBack uiCallBack = new UICallBack(this.ThreadUI);
                this.Invoke(uiCallBack, new object[] { Str, ctl });

            }
            else
            {
                ctl.Text = Str;
            }
        }

        /// <summary>
        /// Writes one 16-bit register at RefNum with function 16. It logs only failures, and a
        /// matching reply adds no log entry.
        /// </summary>
        private void SendConfirmCMD(byte RefNum, ushort Value)
        {
            byte DataLength = 0;
            byte[] ReqData = new byte[255];
            byte[] AP_Header = new byte[8];
            ushort status = 0;

            Array.Clear(ReqData, 0, 255);
            DataLength = 9;

            // Modbus ID
            ReqData[0] = DP.NetID[0];

            // The data part is a register count of 1, a byte count of 2 and the value high byte
            // first. For example, 0x1234 goes out as 12 34.
            ReqData[1] = 0x10;      // Modbus function code for Setting Register

            // 2 bytes - Starting Address
            ReqData[2] = Convert.ToByte((RefNum >> 8) & 0xFF);
            ReqData[3] = Convert.ToByte(RefNum & 0xFF);

            // 2 bytes - Number of Registers
            ReqData[4] = 0;
            ReqData[5] = 1;

            ReqData[6] = 0x02;   // Byte Count
            ReqData[7] = Convert.ToByte((Value >> 8) & 0xFF);
            ReqData[8] = Convert.ToByte(Value & 0xFF);

            // The request is built before the link check. When the link is down, nothing is sent.
            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
                return;
            }

            AP_Header[0] = 0x00;
            AP_Header[1] = 0x00;
            AP_Header[2] = 0x00;
            AP_Header[3] = 0x00;
            AP_Header[4] = 0x00;
            AP_Header[5] = DataLength;

            Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, DataLength);
            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + DataLength, SocketFlags.None);
                status = 1;
            }
            catch
            {
                status = 0;
            }
            if (status == 0)
            {
                PutMeesageToLog("Configuration Error !");
                return;
            }

            TCPSoc.ReceiveBufer = new byte[256];
            try
            {
                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                // Only the unit id and function code are checked. The echoed address and count are
                // not compared.
                if (TCPSoc.ReceiveBufer[6] != DP.NetID[0] || TCPSoc.ReceiveBufer[7] != 0x10)
                {
                    PutMeesageToLog("Configuration Error !");
                    return;
                }
            }
            catch
            {
                PutMeesageToLog("Configuration Error !");
            }
        }

        /// <summary>
        /// Runs once a second and puts the link state in the window title.
        /// </summary>
        private void timerRefreshCNTStatus_Tick(object sender, EventArgs e)
        {
            if (TCPSoc.bConnected)
            {
                this.Text = "WF-2042 Diagnostic (" + _ipAddress + ") - Connect";
            }
            else
            {
                this.Text = "WF-2042 Diagnostic (" + _ipAddress + ") - Disconnect";
            }
        }

        /// <summary>
        /// Appends a timestamped entry and selects it, which scrolls the list to the newest entry.
        /// It touches controls directly, so it is called from UI-thread handlers.
        /// </summary>
        private void PutMeesageToLog(string i_szLog)
        {
            lbLog.Items.Add(DateTime.Now.ToString() + " : " + i_szLog);
            lbLog.SelectedIndex = lbLog.Items.Count - 1;
        }

        private void LogClr_Click(object sender, EventArgs e)
        {
            lbLog.Items.Clear();
        }

        /// <summary>
        /// Shows the raw value and lights more LEDs for smaller values. 0 and anything over 80
        /// leave all three dark. For example, 55 lights LED 1 yellow and LED 2 red, and 70 lights
        /// only LED 2 red.
        /// </summary>
        private void DisplayRSSI(byte RSSIval)
        {
            txtRSSI.Text = RSSIval.ToString();
            if (RSSIval == 0)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];  //80% - 100%
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];  //60% - 80%
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];  //40% - 60%
            }
            else if (RSSIval > 0 && RSSIval <= 40)
            {
                // For 1 to 40, all three LEDs light: green, yellow and red.
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Green];  //80% - 100%
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Yellow];  //60% - 80%
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];  //40% - 60%
            }
            else if (RSSIval > 40 && RSSIval <= 60)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];  //80% - 100%
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Yellow];  //60% - 80%
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];  //40% - 60%
            }
            else if (RSSIval > 60 && RSSIval <= 80)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];  //80% - 100%
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];  //60% - 80%
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];  //40% - 60%
            }
            else if (RSSIval > 80)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];  //80% - 100%
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];  //60% - 80%
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];  //40% - 60%
            }
        }

        /// <summary>
        /// Reads holding register 0x00F6 with function 3 and shows the low byte of the value, reply
        /// byte 10, after the byte count in byte 8 and the high byte in byte 9.
        /// </summary>
        private void btnGetRSSI_Click(object sender, EventArgs e)
        {
            byte DataLength = 0;
            byte[] ReqData = new byte[255];
            byte[] AP_Header = new byte[8];

            ushort status;

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;

            Array.Clear(ReqData, 0, 255);

            //Bytes Length
            DataLength = 6;

            // Modbus ID
            ReqData[0] = DP.NetID[0];

            // Modbus function code
            ReqData[1] = 0x03; 
            // Register address 0x00F6, then a quantity of one register.
            ReqData[2] = 0x00;
            ReqData[3] = 0xF6;
            ReqData[4] = 0x00;
            ReqData[5] = 0x01;

            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            AP_Header[0] = 0x00;
            AP_Header[1] = 0x00;
            AP_Header[2] = 0x00;
            AP_Header[3] = 0x00;
            AP_Header[4] = 0x00;
            AP_Header[5] = DataLength;

            Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, DataLength);
            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + DataLength, SocketFlags.None);
                status = 1;
            }
            catch
            {
                status = 0;
            }
            if (status == 0)
            {
                PutMeesageToLog("Configuration Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            TCPSoc.ReceiveBufer = new byte[256];
            try
            {
                // A mismatched reply logs an error and leaves the RSSI display unchanged.
                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                if (TCPSoc.ReceiveBufer[6] != DP.NetID[0] || TCPSoc.ReceiveBufer[7] != 0x03)
                {
                    PutMeesageToLog("Get RSSI Error !");
                    timerReqCmd.Start();
                    timerReqCmd.Enabled = true;
                    return;
                }
                else
                {
                    DisplayRSSI(TCPSoc.ReceiveBufer[10]);
                }
            }
            catch
            {
                PutMeesageToLog("Get RSSI Error !");
            }

            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// Packs exactly eight bits into a byte, with element 0 as the least significant bit. For
        /// example, only element 0 set gives 1, and only element 7 set gives 0x80. Any other length
        /// throws.
        /// </summary>
        private byte ConvertToByte(BitArray bits)
        {
            if (bits.Count != 8)
            {
                throw new ArgumentException("bits");
            }
            byte[] bytes = new byte[1];
            bits.CopyTo(bytes, 0);
            return bytes[0];
        }

        /// <summary>
        /// Resets the cursor that DOPB_MouseMove sets to the hand when the pointer leaves an LED
        /// for the group box.
        /// </summary>
        private void groupBox2_MouseMove(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Stores the current live outputs and the Enable box as the module's power-on value. A
        /// second write follows, and the success message is logged only after both replies match.
        /// </summary>
        private void btnSetPOValue_Click(object sender, EventArgs e)
        {
            byte DataLength = 0;
            byte FC = 0;
            byte[] ReqData = new byte[255];
            byte[] AP_Header = new byte[8];

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;

            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            // The flag is sent as a full register whose high byte is zero.
            if (cbSetPOValue.Checked == true)
            {
                DP.DO_PWROnValFlag[0] = 1;
            } else {
                DP.DO_PWROnValFlag[0] = 0;
            }   
            // The stored pattern is whatever the last poll read, so the outputs must first be set
            // to the wanted state. DP keeps the copy for the yellow preview.
            DP.DO_PWROnValue[0] = DOValue[0];
            DP.DO_PWROnValue[1] = DOValue[1];

            Array.Clear(ReqData, 0, 255);
            // 11 bytes are unit id, function, address (2), quantity (2), byte count (1) and 4 data
            // bytes, so the quantity is (11 − 7) / 2 = 2 registers and the byte count is 11 − 7 =
            // 4.
            DataLength = 11;
            FC = 16;                     // FC for Setting OutputPort 

            AP_Header[0] = 0x00;
            AP_Header[1] = 0x00;
            AP_Header[2] = 0x00;
            AP_Header[3] = 0x00;
            AP_Header[4] = 0x00;
            AP_Header[5] = DataLength;

            ReqData[0] = DP.NetID[0];
            ReqData[1] = FC;
            // Writes from register 0x00CD: the first register holds the flag and the second holds
            // the low and high output bytes.
            ReqData[2] = 0x00;
            ReqData[3] = 0xCD;
            ReqData[4] = 0;
            ReqData[5] = Convert.ToByte((DataLength - 7) / 2);
            ReqData[6] = Convert.ToByte(DataLength - 7);
            ReqData[7] = 0;
            ReqData[8] = DP.DO_PWROnValFlag[0];
            ReqData[9] = DP.DO_PWROnValue[0];
            ReqData[10] = DP.DO_PWROnValue[1];

            Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, DataLength);

            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + DataLength, SocketFlags.None);
            }
            catch
            {
                PutMeesageToLog("Config Power On Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            try
            {
                TCPSoc.ReceiveBufer = new byte[256];
                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                if (TCPSoc.ReceiveBufer[6] != DP.NetID[0] || TCPSoc.ReceiveBufer[7] != FC)
                {
                    PutMeesageToLog("Config Power On Value Error !");
                    timerReqCmd.Start();
                    timerReqCmd.Enabled = true;
                    return;
                }
            }
            catch
            {
                PutMeesageToLog("Config Power On Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            // The second write reuses the same frame layout with 9 bytes, so the quantity is (9 −
            // 7) / 2 = 1 register and the byte count is 2.
            Array.Clear(ReqData, 0, 255);
            DataLength = 9;
            FC = 16;                     // FC for Setting OutputPort 

            AP_Header[0] = 0x00;
            AP_Header[1] = 0x00;
            AP_Header[2] = 0x00;
            AP_Header[3] = 0x00;
            AP_Header[4] = 0x00;
            AP_Header[5] = DataLength;

            ReqData[0] = DP.NetID[0];
            ReqData[1] = FC;
            // A single register at 0x00FF receives the fixed pair of bytes below. The safe-value
            // handler writes the same register with a different second byte.
            ReqData[2] = 0x00;
            ReqData[3] = 0xFF;
            ReqData[4] = 0;
            ReqData[5] = Convert.ToByte((DataLength - 7) / 2);
            ReqData[6] = Convert.ToByte(DataLength - 7);
            ReqData[7] = 0x50;
            ReqData[8] = 0x48;

            Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, DataLength);

            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + DataLength, SocketFlags.None);
            }
            catch
            {
                PutMeesageToLog("Config Power On Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            TCPSoc.ReceiveBufer = new byte[256];
            try
            {
                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                if (TCPSoc.ReceiveBufer[6] != DP.NetID[0] || TCPSoc.ReceiveBufer[7] != FC)
                {
                    PutMeesageToLog("Config Power On Value Error !");
                    timerReqCmd.Start();
                    timerReqCmd.Enabled = true;
                    return;
                }
                // Success is logged only after the reply to this second write passes the check.
                PutMeesageToLog("Config Power On Value OK");
            }
            catch
            {
                PutMeesageToLog("Config Power On Value Error !");
            }

            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// Same two-step sequence as the power-on handler. It writes three registers at 0x00CF
        /// (flag, the output bytes, and the active time), then the fixed 0x00FF write with its own
        /// second byte.
        /// </summary>
        private void btnSetSValue_Click(object sender, EventArgs e)
        {            
            byte DataLength = 0;
            byte FC = 0;
            byte[] ReqData = new byte[255];
            byte[] AP_Header = new byte[8];
            int Timeout = 0;

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;

            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            if (cbSetSValue.Checked == true)
            {
                DP.DO_SafeValFlag[0] = 1;
            }
            else
            {
                DP.DO_SafeValFlag[0] = 0;
            }
            DP.DO_SafeValue[0] = DOValue[0];
            DP.DO_SafeValue[1] = DOValue[1];
            // The active time box limits this to 1000-25000 ms, so it fits in the 16-bit register
            // sent below.
            Timeout = Convert.ToInt32(nUDTimeout.Value);

            Array.Clear(ReqData, 0, 255);
            // 13 bytes give (13 − 7) / 2 = 3 registers and 6 data bytes.
            DataLength = 13;
            FC = 16;                     // FC for Setting OutputPort 

            AP_Header[0] = 0x00;
            AP_Header[1] = 0x00;
            AP_Header[2] = 0x00;
            AP_Header[3] = 0x00;
            AP_Header[4] = 0x00;
            AP_Header[5] = DataLength;

            ReqData[0] = DP.NetID[0];
            ReqData[1] = FC;
            ReqData[2] = 0x00;
            // Starting register 0x00CF for the safe-value block.
            ReqData[3] = 0xCF;
            ReqData[4] = 0;
            ReqData[5] = Convert.ToByte((DataLength - 7) / 2);
            ReqData[6] = Convert.ToByte(DataLength - 7);
            ReqData[7] = 0;
            ReqData[8] = DP.DO_SafeValFlag[0];
            ReqData[9] = DP.DO_SafeValue[0];
            ReqData[10] = DP.DO_SafeValue[1];
            // The time goes out high byte first. For example, 25000 = 0x61A8 is sent as 61 A8.
            ReqData[11] = Convert.ToByte((Timeout >> 8) & 0xFF);
            ReqData[12] = Convert.ToByte(Timeout & 0xFF);

            Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, DataLength);

            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + DataLength, SocketFlags.None);
            }
            catch
            {
                PutMeesageToLog("Config Safe Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            try
            {
                TCPSoc.ReceiveBufer = new byte[256];
                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                if (TCPSoc.ReceiveBufer[6] != DP.NetID[0] || TCPSoc.ReceiveBufer[7] != FC)
                {
                    PutMeesageToLog("Config Safe Value Error !");
                    timerReqCmd.Start();
                    timerReqCmd.Enabled = true;
                    return;
                }
            }
            catch
            {
                PutMeesageToLog("Config Safe Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            // The second write: 9 bytes, one register at 0x00FF.
            Array.Clear(ReqData, 0, 255);
            DataLength = 9;
            FC = 16;                     // FC for Setting OutputPort 

            AP_Header[0] = 0x00;
            AP_Header[1] = 0x00;
            AP_Header[2] = 0x00;
            AP_Header[3] = 0x00;
            AP_Header[4] = 0x00;
            AP_Header[5] = DataLength;

            ReqData[0] = DP.NetID[0];
            ReqData[1] = FC;
            ReqData[2] = 0x00;
            ReqData[3] = 0xFF;
            ReqData[4] = 0;
            ReqData[5] = Convert.ToByte((DataLength - 7) / 2);
            ReqData[6] = Convert.ToByte(DataLength - 7);
            ReqData[7] = 0x50;
            ReqData[8] = 0x4A;

            Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, DataLength);

            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + DataLength, SocketFlags.None);
            }
            catch
            {
                PutMeesageToLog("Config Safe Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            TCPSoc.ReceiveBufer = new byte[256];
            try
            {
                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                if (TCPSoc.ReceiveBufer[6] != DP.NetID[0] || TCPSoc.ReceiveBufer[7] != FC)
                {
                    PutMeesageToLog("Config Safe Value Error !");
                    timerReqCmd.Start();
                    timerReqCmd.Enabled = true;
                    return;
                }
                PutMeesageToLog("Config Safe Value OK");
            }
            catch
            {
                PutMeesageToLog("Config Safe Value Error !");
            }

            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// Reads the two power-on registers back into DP and the Enable box, then previews the
        /// pattern in yellow for one timerDOFlagReset period.
        /// </summary>
        private void btnGetPOValue_Click(object sender, EventArgs e)
        {           
            byte DataLength = 0;
            byte FC = 0;
            byte[] ReqData = new byte[255];
            byte[] AP_Header = new byte[8];

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;

            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            Array.Clear(ReqData, 0, 255);
            DataLength = 6;
            FC = 3;                             // FC for Get Power On Status

            AP_Header[0] = 0x00;
            AP_Header[1] = 0x00;
            AP_Header[2] = 0x00;
            AP_Header[3] = 0x00;
            AP_Header[4] = 0x00;
            AP_Header[5] = DataLength;

            ReqData[0] = DP.NetID[0];
            ReqData[1] = FC;
            ReqData[2] = 0x00;
            // Reads from 0x00CD the same two registers that the Set button writes.
            ReqData[3] = 0xCD;
            ReqData[4] = 0;
            ReqData[5] = 2;

            Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, DataLength);

            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + DataLength, SocketFlags.None);
            }
            catch
            {
                PutMeesageToLog("Get Power On Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            try
            {
                TCPSoc.ReceiveBufer = new byte[256];
                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                // In a function 3 reply, byte 8 is the byte count and the registers start at byte
                // 9, so byte 10 is the low byte of the flag register and bytes 11-12 are the
                // output bytes.
                if (TCPSoc.ReceiveBufer[6] != DP.NetID[0] || TCPSoc.ReceiveBufer[7] != 3)
                {
                    PutMeesageToLog("Get Power On Value Error !");
                    timerReqCmd.Start();
                    timerReqCmd.Enabled = true;
                    return;
                }
                // Any nonzero flag byte ticks the box.
                DP.DO_PWROnValFlag[0] = TCPSoc.ReceiveBufer[10];
                cbSetPOValue.Checked = Convert.ToBoolean(DP.DO_PWROnValFlag[0]);
                DP.DO_PWROnValue[0] = TCPSoc.ReceiveBufer[11];
                DP.DO_PWROnValue[1] = TCPSoc.ReceiveBufer[12];
            }
            catch
            {
                PutMeesageToLog("Get Power On Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            // The once-a-second refresh now draws DP's power-on pattern until timerDOFlagReset
            // fires after 2000 ms. Failure paths return before this, so the display stays live on
            // failure.
            DOImageFlag = 1;
            timerDOFlagReset.Enabled = true;

            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// Reads the three safe-value registers into DP, the Enable box and the time box, then
        /// previews the pattern the same way as the power-on read.
        /// </summary>
        private void btnGetSValue_Click(object sender, EventArgs e)
        {            
            byte DataLength = 0;
            byte FC = 0;
            byte[] ReqData = new byte[255];
            byte[] AP_Header = new byte[8];

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;

            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            Array.Clear(ReqData, 0, 255);
            DataLength = 6;
            FC = 3;                             // FC for Get Safe Value Status

            AP_Header[0] = 0x00;
            AP_Header[1] = 0x00;
            AP_Header[2] = 0x00;
            AP_Header[3] = 0x00;
            AP_Header[4] = 0x00;
            AP_Header[5] = DataLength;

            ReqData[0] = DP.NetID[0];
            ReqData[1] = FC;
            ReqData[2] = 0x00;
            ReqData[3] = 0xCF;
            ReqData[4] = 0;
            // Three registers: the flag, the output bytes and the active time.
            ReqData[5] = 3;

            Array.Copy(AP_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(ReqData, 0, TCPSoc.SendBufer, 6, DataLength);

            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + DataLength, SocketFlags.None);
            }
            catch
            {
                PutMeesageToLog("Get Safe Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            try
            {
                TCPSoc.ReceiveBufer = new byte[256];
                TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                if (TCPSoc.ReceiveBufer[6] != DP.NetID[0] || TCPSoc.ReceiveBufer[7] != FC)
                {
                    PutMeesageToLog("Get Safe Value Error !");
                    timerReqCmd.Start();
                    timerReqCmd.Enabled = true;
                    return;
                }
                // The register layout matches the power-on reply, with the time register in bytes
                // 13-14.
                DP.DO_SafeValFlag[0] = TCPSoc.ReceiveBufer[10];
                cbSetSValue.Checked = Convert.ToBoolean(DP.DO_SafeValFlag[0]);
                DP.DO_SafeValue[0] = TCPSoc.ReceiveBufer[11];
                DP.DO_SafeValue[1] = TCPSoc.ReceiveBufer[12];
                // For example, bytes 03 E8 give 1000. A value outside the box's 1000-25000 range
                // makes the assignment throw, which takes the catch path, logs an error and leaves
                // the display live.
                nUDTimeout.Value = ((TCPSoc.ReceiveBufer[13] << 8) + TCPSoc.ReceiveBufer[14]);
            }
            catch
            {
                PutMeesageToLog("Get Safe Value Error !");
                timerReqCmd.Start();
                timerReqCmd.Enabled = true;
                return;
            }

            // Mode 2 makes the refresh draw DP's safe pattern with the "Safe Value" caption.
            DOImageFlag = 2;
            timerDOFlagReset.Enabled = true;

            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// Fires once per preview: it returns the LED row to live outputs, hides the caption and
        /// switches itself off.
        /// </summary>
        private void timerDOFlagReset_Tick(object sender, EventArgs e)
        {
            DOImageFlag = 0;
            DOStatus.Visible = false;
            timerDOFlagReset.Enabled = false;
        }

        /// <summary>
        /// Pauses polling and refresh around the modal pairing dialog in the same way as
        /// btnConfig_Click.
        /// </summary>
        private void btnPCConfig_Click(object sender, EventArgs e)
        {
            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            timerRefreshDataValue.Enabled = false;
            TCPSoc.DirectConfig = false;
            // The model name is written into the shared DP before the dialog receives it.
            DP.ModuleName = "WF-2042";
            Diagnostic_PairConnection = new PairConnection("192.168.255.2", DP, TCPSoc);
            Diagnostic_PairConnection.Text = "Pair Connection ";
            Diagnostic_PairConnection.ShowDialog();
            Diagnostic_PairConnection.Dispose();
            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
            timerRefreshDataValue.Enabled = true;
        }
    }
}
