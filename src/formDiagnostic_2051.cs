/*
 * Polls a device over a Modbus TCP socket and shows its 16 digital inputs and 8 counters, with
 * buttons that read an RSSI register, clear selected counters and open a network configuration
 * dialog. A background thread started on Load reconnects whenever TCPSoc.bConnected is false. Each
 * tick of timerReqCmd sends two read requests and stores the replies in DIValue and CounterValue,
 * while timerRefreshDataValue redraws the LEDs and counter boxes from those arrays once a second.
 * The button handlers that talk to the device pause timerReqCmd around their own exchange and
 * restart it afterwards, and more than 20 failed poll exchanges mark the connection down so the
 * thread reconnects.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;

namespace WF2KUtility
{
    public partial class formDiagnostic_2051 : Form
    {

        /// <summary>
        /// Channel counts size the control arrays, the input count in the DI request and the
        /// expected counter reply length (2 * 8 * 2 = 32 bytes).
        /// </summary>
        private static byte DITotalCH = 16;
        private static byte CounterTotalCH = 8;

        private NetworkConfig Diagnostic_NetworkConfig;

        /// <summary>
        /// Latest poll results: two bytes of input bits, and four raw reply bytes per counter.
        /// SendModbusReqCMD writes them and the refresh timer reads them, so the display keeps the
        /// last good values when reads fail.
        /// </summary>
        private byte[] DIValue;
        private byte[,] CounterValue;

        private Thread Thread_CntToTCP;
        /// <summary>
        /// Counts failed poll exchanges since the last valid reply. Both requests of a tick share
        /// it; above 20 it marks the connection down and resets.
        /// </summary>
        private byte ReadERIndex = 0;
        /// <summary>
        /// These values index both image lists, whose designer key order (LedB, LedR, LedY, LedG)
        /// matches these numbers.
        /// </summary>
        public enum ImgList
        {
            LED_Black = 0,
            LED_Red = 1,
            LED_Yellow = 2,
            LED_Green = 3
        }

        /// <summary>
        /// Signature ThreadUI uses to call itself again on the UI thread.
        /// </summary>
        delegate void UICallBack(string myStr, System.Windows.Forms.Control ctl);


        private string _ipAddress;
        private DevicePar DP;
        private TCPSocket TCPSoc;
        private PublicFun PubFun;

        public PictureBox[] RSSI;
        public PictureBox[] DI;
        public TextBox[] COUNTER;
        public CheckBox[] CHKBOX;

        /// <summary>
        /// DP and TCPSoc stay null here, while Load, the timers and the handlers all dereference
        /// them.
        /// </summary>
        public formDiagnostic_2051()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DP.NetID[0] is the unit identifier placed in every request this form sends.
        /// </summary>
        public formDiagnostic_2051(string ip, DevicePar DP, TCPSocket TCPSoc)
        {
            InitializeComponent();
            _ipAddress = ip;
            this.DP = DP;
            this.TCPSoc = TCPSoc;
        }

        /// <summary>
        /// Builds the indicator controls in code, aligns the poll spinner with timerReqCmd and
        /// starts the reconnect thread. The arrays created here must exist before the
        /// designer-enabled timers first tick.
        /// </summary>
        private void formDiagnostic_2051_Load(object sender, EventArgs e)
        {

            RSSI = new PictureBox[4];
            DI = new PictureBox[DITotalCH];
            COUNTER = new TextBox[CounterTotalCH];
            CHKBOX = new CheckBox[CounterTotalCH];
            PubFun = new PublicFun();

            // Two bytes hold the 16 input bits, 8 per byte; each counter keeps the four raw bytes
            // of its two registers in reply order.
            DIValue = new byte[2];
            CounterValue = new byte[CounterTotalCH, 4];

            // Only three of the four RSSI slots are filled, and DisplayRSSI uses just indexes 0 to
            // 2, placed at x = 155, 185 and 215.
            for (byte k = 0; k < 3; k++)
            {

                RSSI[k] = new PictureBox();

                RSSI[k].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[k].Location = new System.Drawing.Point(155 + 30 * k, 22);
                RSSI[k].Size = new System.Drawing.Size(24, 24);
                RSSI[k].Tag = k;
                RSSI[k].BringToFront();

                groupBox1.Controls.Add(RSSI[k]);
            }

            for (byte k = 0; k < DITotalCH; k++)
            {
                DI[k] = new PictureBox();
                DI[k].Image = this.DI_ImgLEDList.Images[(int)ImgList.LED_Black];
                // Channels 0 to 7 form the top row and 8 to 15 the bottom row, 65 pixels apart;
                // channel 9, for example, lands at x = 65 + 65 * 1 = 130, y = 52.
                if (k < 8)
                {
                    DI[k].Location = new System.Drawing.Point(65 + 65 * k, 17);
                }
                else
                {
                    DI[k].Location = new System.Drawing.Point(65 + 65 * (k-8), 52);
                }
                DI[k].Size = new System.Drawing.Size(48, 24);
                DI[k].Tag = k;
                DI[k].BringToFront();
                groupBox2.Controls.Add(DI[k]);
            }

            // One text box per counter, 75 pixels apart starting at x = 25.
            for (byte k = 0; k < CounterTotalCH; k++)
            {
                COUNTER[k] = new TextBox();
                COUNTER[k].Enabled = true;
                COUNTER[k].Location = new System.Drawing.Point(25 + 75 * k, 45);

                COUNTER[k].Name = "CountBox" + k.ToString();
                COUNTER[k].Size = new System.Drawing.Size(70, 24);
                COUNTER[k].TabIndex = k;
                
                COUNTER[k].BringToFront();
                groupBox4.Controls.Add(COUNTER[k]);
            }
            // Each check box sits below its counter box and starts checked; btnClrCNT packs them
            // into a mask where box k gives bit k.
            for (byte k = 0; k < CounterTotalCH; k++)
            {
                CHKBOX[k] = new CheckBox();
                CHKBOX[k].AutoSize = true;
                CHKBOX[k].Checked = true;
                CHKBOX[k].Location = new System.Drawing.Point(82 + 75 * k, 70);
                CHKBOX[k].Name = "CheckBox" + k.ToString();
                CHKBOX[k].Size = new System.Drawing.Size(16, 16);
                CHKBOX[k].TabIndex = k;
                CHKBOX[k].UseVisualStyleBackColor = true;

                groupBox4.Controls.Add(CHKBOX[k]);
            }

            // Setting Value raises numPollInterval_ValueChanged, which writes the same number back
            // to timerReqCmd, so spinner and timer agree. The interval must lie within 100 to
            // 5000, or NumericUpDown throws.
            numPollInterval.Value = timerReqCmd.Interval;
            timerConnect.Enabled = true;

            // Marked as a background thread so it does not keep the process alive after the form
            // closes.
            Thread_CntToTCP = new Thread(this.ConnectToTCP);
            Thread_CntToTCP.IsBackground = true;
            Thread_CntToTCP.Start();

        }

        #region WF-2051 Utilise

        private void timerConnect_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Polling stops first so no later tick sends on the socket closed below.
        /// </summary>
        private void formDiagnostic_2051_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerReqCmd.Enabled = false;

            // The background thread is aborted before the socket is closed, so it cannot reconnect
            // once the form is gone.
            if ((Thread_CntToTCP != null) && (Thread_CntToTCP.IsAlive))
            {
                Thread_CntToTCP.Abort();
            }

            // Only a socket flagged as connected is shut down; if bConnected is already false, the
            // socket is left as it is.
            if (TCPSoc.bConnected)
            {
                try
                {
                    // Shutdown, then Disconnect, then Close. If any step throws, the socket is
                    // still closed and the connection flagged as down.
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
        /// Builds a 12-byte read request and sends it. The six header bytes are zero transaction
        /// and protocol fields and a length of 6. The six body bytes are the unit id, function
        /// code, start reference and count. One Receive then fills a fresh 256-byte buffer, checked
        /// at fixed offsets: unit id at 6, function code at 7, byte count at 8 and data from 9.
        /// </summary>
        private void SendModbusReqCMD(byte FC, byte RefNum, byte Count)
        {
            byte[] SendBufer_Header_Array = new byte[6];
            byte[] SendBufer_Info_Array = new byte[8];
            int offset = 0;

            // A fresh 255-byte buffer is made on each call; the button handlers later reuse it
            // without allocating their own.
            TCPSoc.SendBufer = new byte[255];
           
            switch (FC)
            {
                case 0x02://Digital Input
                    
                    #region Request Digital Input

                    SendBufer_Header_Array[0] = 0x00;               //Header 1:
                    SendBufer_Header_Array[1] = 0x00;    //Header 2:
                    SendBufer_Header_Array[2] = 0x00;               //Header 3:
                    SendBufer_Header_Array[3] = 0x00;    //Header 4:
                    SendBufer_Header_Array[4] = 0x00;               //Header 5:
                    SendBufer_Header_Array[5] = 0x06;    //Header 6: Send command length

                    SendBufer_Info_Array[0] = DP.NetID[0];  //Index 0: NetID
                    SendBufer_Info_Array[1] = 0x02; //Index 1: FC Code
                    // RefNum and Count are single bytes, so their high bytes always come out 0;
                    // Count 16, for example, is sent as 00 10.
                    SendBufer_Info_Array[2] = Convert.ToByte((RefNum >> 8) & 0xFF); //Index 2: RefNum Hi
                    SendBufer_Info_Array[3] = Convert.ToByte((RefNum) & 0xFF); //Index 3: RefNum Lo
                    SendBufer_Info_Array[4] = Convert.ToByte((Count >> 8) & 0xFF); //Index 4: Count Hi
                    SendBufer_Info_Array[5] = Convert.ToByte((Count) & 0xFF); //Index 5: Count Lo

                    Array.Copy(SendBufer_Header_Array, 0, TCPSoc.SendBufer, 0, 6);
                    // Only the first six body bytes are copied, so the last two of the eight-byte
                    // array are never sent.
                    Array.Copy(SendBufer_Info_Array, 0, TCPSoc.SendBufer, 6, 6);

                    #endregion

                    #region Process Response

                    try
                    {
                        TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 12, SocketFlags.None);
                        
                        TCPSoc.ReceiveBufer = new byte[256];
                        // Whatever one Receive returns is read; the check below assumes the whole
                        // reply arrived in that single read.
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);

                        // Two data bytes are expected for 16 inputs. A reply that fails this check
                        // changes neither DIValue nor ReadERIndex.
                        if ((((TCPSoc.ReceiveBufer[6] == DP.NetID[0]) &&
                            (TCPSoc.ReceiveBufer[7] == FC)) &&
                            (TCPSoc.ReceiveBufer[8] == 0x02)))
                        {
                            DIValue[0] = TCPSoc.ReceiveBufer[9];
                            DIValue[1] = TCPSoc.ReceiveBufer[10];
                            ReadERIndex = 0;
                        }

                    }
                    catch
                    { 
                        // Exceptions from Send or Receive, such as those from a closed or reset
                        // socket, count toward the failure limit.
                        ReadERIndex++;
                    }
                    break;
                    #endregion
                // Function code 4 reads input registers; the tick asks for 16 registers from
                // reference 50, two per counter.
                case 0x04:
                    #region Request Counter
                    SendBufer_Header_Array[0] = 0x00;               //Header 1:
                    SendBufer_Header_Array[1] = 0x00;    //Header 2:
                    SendBufer_Header_Array[2] = 0x00;               //Header 3:
                    SendBufer_Header_Array[3] = 0x00;    //Header 4:
                    SendBufer_Header_Array[4] = 0x00;               //Header 5:
                    SendBufer_Header_Array[5] = 0x06;    //Header 6: Send command length

                    SendBufer_Info_Array[0] = DP.NetID[0];  //Index 0: NetID
                    SendBufer_Info_Array[1] = 0x04; //Index 1: FC Code
                    SendBufer_Info_Array[2] = Convert.ToByte((RefNum >> 8) & 0xFF); //Index 2: RefNum Hi
                    SendBufer_Info_Array[3] = Convert.ToByte((RefNum) & 0xFF); //Index 3: RefNum Lo
                    SendBufer_Info_Array[4] = Convert.ToByte((Count >> 8) & 0xFF); //Index 4: Count Hi
                    SendBufer_Info_Array[5] = Convert.ToByte((Count) & 0xFF); //Index 5: Count Lo

                    Array.Copy(SendBufer_Header_Array, 0, TCPSoc.SendBufer, 0, 6);
                    Array.Copy(SendBufer_Info_Array, 0, TCPSoc.SendBufer, 6, 6);

                    #endregion

                    #region Process Response

                    try
                    {
                        TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 12, SocketFlags.None);

                        TCPSoc.ReceiveBufer = new byte[256];
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                       
                        // 16 registers give 2 * 8 * 2 = 32 data bytes; any other byte count leaves
                        // CounterValue unchanged.
                        if ((((TCPSoc.ReceiveBufer[6] == DP.NetID[0]) &&
                            (TCPSoc.ReceiveBufer[7] == FC)) &&
                            (TCPSoc.ReceiveBufer[8] == 2 * CounterTotalCH * 2)))
                        {
                            #region Counter Value
                            // Channel k takes reply bytes 9 + 4k through 12 + 4k; channel 2, for
                            // instance, reads bytes 17 to 20.
                            for (int k = 0; k < CounterTotalCH; k++)
                            {
                                CounterValue[k, 0] = TCPSoc.ReceiveBufer[9 + offset];
                                CounterValue[k, 1] = TCPSoc.ReceiveBufer[10 + offset];
                                CounterValue[k, 2] = TCPSoc.ReceiveBufer[11 + offset];
                                CounterValue[k, 3] = TCPSoc.ReceiveBufer[12 + offset];

                                offset = offset + 4;
                            }
                            #endregion
                            ReadERIndex = 0;
                        }
                    }                    
                    catch
                    {
                        ReadERIndex++;
                    }
                    break;
                    #endregion
                default:
                    break;
            }


            // With two exchanges per tick, 21 failures build up in about 11 ticks. Clearing
            // bConnected lets ConnectToTCP reconnect on its next one-second pass.
            if (ReadERIndex > 20)
            {
                TCPSoc.bConnected = false;
                ReadERIndex = 0;
            }

        
        }

        /// <summary>
        /// Both reads run back to back on the UI thread, each blocking until its reply or an error;
        /// the whole tick is skipped while disconnected.
        /// </summary>
        private void timerReqCmd_Tick(object sender, EventArgs e)
        {
            
            if (TCPSoc.bConnected)
            {
                
                SendModbusReqCMD(0x02, 0x0000, DITotalCH);
                SendModbusReqCMD(0x04, 50, 16);
            }

        }

        /// <summary>
        /// Timer Interval is in milliseconds, so the spinner's 100 to 5000 range means 0.1 to 5
        /// seconds between polls.
        /// </summary>
        private void numPollInterval_ValueChanged(object sender, EventArgs e)
        {
            timerReqCmd.Interval = System.Convert.ToInt32(numPollInterval.Value);
        }

        private static bool GetBit(byte b, int bitNumber)
        {
            return ((b & (1 << bitNumber)) != 0);
        }

        /// <summary>
        /// Redraws from the stored arrays once a second whatever the poll rate, so the display can
        /// trail a faster poll by up to a second.
        /// </summary>
        private void timerRefreshDataValue_Tick(object sender, EventArgs e)
        {
            RefreshDIValue();
            RefreshCounterValue();
        }
        /// <summary>
        /// Bit k of the first byte drives channel k, and bit k of the second byte drives channel 8
        /// + k. A set bit shows green, a clear bit shows black.
        /// </summary>
        private void RefreshDIValue()
        {
            // For example, DIValue[0] = 0x05 lights channels 0 and 2 and leaves channels 1 and 3
            // to 7 black.
            for (int k = 0; k < DITotalCH; k++)
            {
                if (k < 8)
                {
                    if (((DIValue[0] >> k) & 0x01) != 1)
                    {
                        DI[k].Image = DI_ImgLEDList.Images[(int)ImgList.LED_Black];
                    }
                    else
                    {
                        DI[k].Image = DI_ImgLEDList.Images[(int)ImgList.LED_Green];
                    }
                }
                else
                {
                    if (((DIValue[1] >> (k-8)) & 0x01) != 1)
                    {
                        DI[k].Image = DI_ImgLEDList.Images[(int)ImgList.LED_Black];
                    }
                    else
                    {
                        DI[k].Image = DI_ImgLEDList.Images[(int)ImgList.LED_Green];
                    }
                }
                
            }
        }

        /// <summary>
        /// Each counter is rebuilt as an unsigned 32-bit value, with the second register as the
        /// high word and each register read big-endian.
        /// </summary>
        private void RefreshCounterValue()
        {
            UInt32 TmpValue = 0;

            for (int k = 0; k < CounterTotalCH; k++)
            {
                // For example, raw bytes 00 05 00 01 give (0x00 << 24) + (0x01 << 16) + (0x00 <<
                // 8) + 0x05 = 65541.
                TmpValue = Convert.ToUInt32(((uint)CounterValue[k, 2] << 24) + (CounterValue[k, 3] << 16) + (CounterValue[k, 0] << 8) + (CounterValue[k, 1]));
                COUNTER[k].Text = TmpValue.ToString();
            }
        }

        /// <summary>
        /// Pauses polling and the display refresh while the modal dialog is open. Both resume once
        /// the dialog closes and is disposed.
        /// </summary>
        private void btnConfig_Click(object sender, EventArgs e)
        {
            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            timerRefreshDataValue.Enabled = false;
            TCPSoc.DirectConfig = false;

            Diagnostic_NetworkConfig = new NetworkConfig(_ipAddress,DP,TCPSoc);

            Diagnostic_NetworkConfig.Text = "WF-2051 NetworkConfig (" + _ipAddress + ")";
            Diagnostic_NetworkConfig.ShowDialog();
            Diagnostic_NetworkConfig.Dispose();

            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
            timerRefreshDataValue.Enabled = true;
        }
        /// <summary>
        /// Runs on the background thread and reconnects through TCP_connection once a second
        /// whenever bConnected is false. An exception from TCP_connection ends the loop, and
        /// nothing here starts the thread again.
        /// </summary>
        private void ConnectToTCP()
        {
            // Tells the host that an abort or unhandled exception inside this region could affect
            // other tasks in the application domain.
            Thread.BeginCriticalRegion();

            while (true)
            {
                try
                {
                    if (!TCPSoc.bConnected)
                    {
                        TCPSoc.TCP_connection(_ipAddress);
                    }
                }
                catch(Exception)
                {
                    break;
                }
                Thread.Sleep(1000);
            }
            Thread.EndCriticalRegion();
        }

        /// <summary>
        /// Sets a control's text from any thread. Off the UI thread it calls itself again through
        /// Invoke, which blocks until the UI thread has applied the text.
        /// </summary>
        private void ThreadUI(string Str, System.Windows.Forms.Control ctl)
        {
            if (this.InvokeRequired)
            {
                UICallBack d = new UICallBack(ThreadUI);
                this.Invoke(d, new object[] { Str, ctl });
            }
            else
            {
                ctl.Text = Str;
            }
        }
        /// <summary>
        /// Writes one register with function code 0x10. The nine body bytes are unit id, code,
        /// reference, count 1, byte count 2, then value high and low, so the header length is 9 and
        /// 15 bytes are sent. A reply counts as failed only when its unit id or function code
        /// differs.
        /// </summary>
        private void SendConfirmCMD(byte RefNum, UInt16 Value)
        {
            byte SendBufer_Info_Length = 0x00;
            byte[] SendBufer_Info = new byte[255];
            byte[] SendBufer_Header = new byte[8];
            UInt16 status = 0;
            System.Array.Clear(SendBufer_Info, 0, 255);

            #region Command Init
            SendBufer_Info_Length = 0x09;
            SendBufer_Info[0] = DP.NetID[0];     //Index 0: NetID
            SendBufer_Info[1] = 0x10;   //Index 1: FC Code
		    SendBufer_Info[2] = Convert.ToByte((RefNum >> 8) & 0xFF); //Index 2: RefNum Hi
            SendBufer_Info[3] = Convert.ToByte((RefNum) & 0xFF); //Index 3: RefNum Lo
            SendBufer_Info[4] = 0x00; //Index 4: Count Hi
            SendBufer_Info[5] = 0x01; //Index 5: Count Lo
            SendBufer_Info[6] = 0x02; //Index 6: byte count
            SendBufer_Info[7] = Convert.ToByte((Value >> 8) & 0xFF); //Index 7: Value hi
            SendBufer_Info[8] = Convert.ToByte((Value) & 0xFF); //Index 8: Value Lo

            #endregion
            // The request is built before this check, but nothing is sent while disconnected.
            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
                return;
            }

            SendBufer_Header[0] = 0x00;
            SendBufer_Header[1] = 0x00;
            SendBufer_Header[2] = 0x00;
            SendBufer_Header[3] = 0x00;
            SendBufer_Header[4] = 0x00;
            SendBufer_Header[5] = SendBufer_Info_Length;

            // TCPSoc.SendBufer is not allocated here, so it must already hold at least 15 bytes,
            // as the 255-byte buffer from SendModbusReqCMD does.
            Array.Copy(SendBufer_Header, 0, TCPSoc.SendBufer, 0, 6);
            Array.Copy(SendBufer_Info, 0, TCPSoc.SendBufer, 6, SendBufer_Info_Length);

            try
            {
                TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + SendBufer_Info_Length, SocketFlags.None);
                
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
            else
            {
                TCPSoc.ReceiveBufer = new byte[256];

                try
                {
                    TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                
                    if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || (TCPSoc.ReceiveBufer[7] != 0x10))
                    {
                        PutMeesageToLog("Configuration Error !");
                    }
                }
                catch
                {
                    PutMeesageToLog("Configuration Error !");
                }
            }
        }

        /// <summary>
        /// Updates the title once a second from bConnected, so a drop flagged by SendModbusReqCMD
        /// shows within a second.
        /// </summary>
        private void timerRefreshCNTStatus_Tick(object sender, EventArgs e)
        {
            if (TCPSoc.bConnected)
            {
                this.Text = "WF-2051 Diagnostic (" + _ipAddress + ") - Connect";
            }
            else
            {
                this.Text = "WF-2051 Diagnostic (" + _ipAddress + ") - Disconnect";
            }
        }
        /// <summary>
        /// Each entry is stamped with the current local time; selecting the last item scrolls the
        /// list to the newest entry.
        /// </summary>
        private void PutMeesageToLog(string i_szLog)
        {
            lbLog.Items.Add(DateTime.Now.ToString() + (" : " + i_szLog));
            lbLog.SelectedIndex = lbLog.Items.Count - 1;
        }

        private void LogClr_Click(object sender, EventArgs e)
        {
            lbLog.Items.Clear();
        }

        /// <summary>
        /// RSSI bands: 0 and anything above 80 show all LEDs black. 1 to 40 shows all three lit; 41
        /// to 60 drops the first; 61 to 80 leaves only the third.
        /// </summary>
        private void DisplayRSSI(byte RSSIval)
        {
            txtRSSI.Text = RSSIval.ToString();
            if (RSSIval == 0x00)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
            }//Excellent
            else if ((RSSIval > 0) && (RSSIval <= 40))
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Green];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Yellow];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];
            }//Good
            else if ((RSSIval > 40) && (RSSIval <= 60))
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Yellow];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];
            }//Normal
            else if ((RSSIval > 60) && (RSSIval <= 80))
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];
            }//Failure
            else if ((RSSIval > 80))
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
            }
        }

        /// <summary>
        /// Reads one holding register (function code 3) at reference 0xF6 and shows it through
        /// DisplayRSSI. Polling stops for the exchange and restarts on every path, including the
        /// disconnected and failed ones.
        /// </summary>
        private void btnGetRSSI_Click(object sender, EventArgs e)
        {
            byte SendBufer_Info_Length = 0x00;
            byte[] SendBufer_Info = new byte[255];
            byte[] SendBufer_Header = new byte[8];
            UInt16 status = 0;

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;

            System.Array.Clear(SendBufer_Info, 0, 255);

            #region Command Init
            SendBufer_Info_Length = 6;
            SendBufer_Info[0] = DP.NetID[0];     //Index 0: NetID
            SendBufer_Info[1] = 0x03;   //Index 1: FC Code
            SendBufer_Info[2] = 0x00; //Index 2: RefNum Hi
            SendBufer_Info[3] = 0xF6; //Index 3: RefNum Lo //IA_ComWiFiRSSI_0                
            SendBufer_Info[4] = 0x00; //Index 4: Count Hi
            SendBufer_Info[5] = 0x01; //Index 5: Count Lo
            #endregion
            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                SendBufer_Header[0] = 0x00;
                SendBufer_Header[1] = 0x00;
                SendBufer_Header[2] = 0x00;
                SendBufer_Header[3] = 0x00;
                SendBufer_Header[4] = 0x00;
                SendBufer_Header[5] = SendBufer_Info_Length;

                // The buffer is reused as in SendConfirmCMD; here 6 + 6 = 12 bytes go out.
                Array.Copy(SendBufer_Header, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(SendBufer_Info, 0, TCPSoc.SendBufer, 6, SendBufer_Info_Length);

                try
                {
                    TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + SendBufer_Info_Length, SocketFlags.None);

                    status = 1;
                }
                catch
                {
                    status = 0;
                }

                if (status == 0)
                {
                    PutMeesageToLog("Configuration Error !");
                }
                else
                {
                    TCPSoc.ReceiveBufer = new byte[256];

                    try
                    {
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);

                        // Only unit id and function code are checked; the byte count at offset 8
                        // is not.
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || (TCPSoc.ReceiveBufer[7] != 0x03))
                        {
                            PutMeesageToLog("Get RSSI Error !");
                        }
                        else
                        {
                            // The register occupies bytes 9 and 10, and only the low byte at 10 is
                            // passed on, so a value such as 0x012C is shown as 0x2C, which is 44.
                            DisplayRSSI(TCPSoc.ReceiveBufer[10]);
                        }
                    }
                    catch
                    {
                        PutMeesageToLog("Get RSSI Error !");
                    }
                }
            }


            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// BitArray.CopyTo puts the first element in the lowest bit, so eight flags become one
        /// byte; any other length throws ArgumentException.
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
        /// Sends function code 0x0F to write eight coils from reference 10 using one data byte
        /// built from the check boxes. With boxes 0 and 2 checked and the rest clear, that byte is
        /// 0x05. Polling pauses and resumes as in btnGetRSSI_Click.
        /// </summary>
        private void btnClrCNT_Click(object sender, EventArgs e)
        {
            byte SendBufer_Info_Length = 0x00;
            byte[] SendBufer_Info = new byte[255];
            byte[] SendBufer_Header = new byte[8];
            UInt16 status = 0;
            bool[] boolVals ={
                CHKBOX[0].Checked,
                CHKBOX[1].Checked,
                CHKBOX[2].Checked,
                CHKBOX[3].Checked,
                CHKBOX[4].Checked,
                CHKBOX[5].Checked,
                CHKBOX[6].Checked,
                CHKBOX[7].Checked 
            };
            System.Collections.BitArray bits = new BitArray(boolVals);
            byte CHprotectVal_LSB = ConvertToByte(bits);
            
            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;

            System.Array.Clear(SendBufer_Info, 0, 255);

            #region Command Init
            SendBufer_Info_Length = 0x08;
            SendBufer_Info[0] = DP.NetID[0];     //Index 0: NetID
            SendBufer_Info[1] = 0x0F;   //Index 1: FC Code
            SendBufer_Info[2] = 0x00; //Index 2: RefNum Hi
            SendBufer_Info[3] = 0x0A; //Index 3: RefNum Lo
            SendBufer_Info[4] = 0x00; //Index 4: Count Hi
            SendBufer_Info[5] = 0x08; //Index 5: Count Lo
            // Byte count 1, since eight coils fit in a single byte.
            SendBufer_Info[6] = 0x01;
            SendBufer_Info[7] = CHprotectVal_LSB;
            #endregion
            if (!TCPSoc.bConnected)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                SendBufer_Header[0] = 0x00;
                SendBufer_Header[1] = 0x00;
                SendBufer_Header[2] = 0x00;
                SendBufer_Header[3] = 0x00;
                SendBufer_Header[4] = 0x00;
                SendBufer_Header[5] = SendBufer_Info_Length;

                Array.Copy(SendBufer_Header, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(SendBufer_Info, 0, TCPSoc.SendBufer, 6, SendBufer_Info_Length);

                try
                {
                    TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + SendBufer_Info_Length, SocketFlags.None);

                    status = 1;
                }
                catch
                {
                    status = 0;
                }

                if (status == 0)
                {
                    PutMeesageToLog("Clear Counter Error !");
                }
                else
                {
                    TCPSoc.ReceiveBufer = new byte[256];

                    try
                    {
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);

                        // Only unit id and function code decide success; the rest of the reply is
                        // ignored.
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || (TCPSoc.ReceiveBufer[7] != 0x0F))
                        {
                            PutMeesageToLog("Clear Counter Error !");
                        }
                    }
                    catch
                    {
                        PutMeesageToLog("Clear Counter Error !");
                    }
                }
            }


            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        #endregion
    }
}
