/*
 * Runs a diagnostic window for one Modbus/TCP I/O unit with five analog inputs, two analog
 * outputs, two digital inputs and three digital outputs. A background thread calls
 * TCPSoc.TCP_connection whenever TCPSoc.bConnected is false. On the UI thread, timerReqCmd first
 * reads the parameter block (type codes, filter index) and then keeps polling AI registers, DI
 * bits and DO bits into AIValue, DIValue and DOValue. A separate 500 ms timer turns those buffers
 * into list rows and LED pictures, so polling and display share only these fields and DP. Button
 * handlers pause the poll timer, send one request on the same socket, check the unit id and
 * function code of the reply, and update the local caches; most writes are followed by
 * SendConfirmCMD.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;

namespace WF2KUtility
{
    /// <summary>
    /// Summary description for Form_Diagnostic.
    /// </summary>
    public class formDiagnostic_2026 : System.Windows.Forms.Form
    {
        // Define the image index values for the LED images
        public enum ImgList
        {
            /// <summary>
            /// Indexes into the three LED ImageLists. Each list is keyed in the same order (LedB,
            /// LedR, LedY, LedG at 0 to 3), so (int)ImgList.LED_Green selects image 3 in any of
            /// them.
            /// </summary>
            LED_Black = 0,
            LED_Red = 1,
            LED_Yellow = 2,
            LED_Green = 3
        }
        
        // 2008/4/21
        // Define the number of DA & AI and DI & DO
        private static byte m_byAITotalCh = 5;
        /// <summary>
        /// The channel counts are static so that the instance field initializers below can size
        /// arrays from them. The fixed reply offsets in SendModbusReqCMD, such as the byte counts
        /// 56 and 34 and bytes 42, 60, 62 and 64, assume these counts, so changing a count also
        /// means changing those offsets.
        /// </summary>
        private static byte m_byAOTotalCh = 2;
        /// <summary>
        /// DOTotalCH and DITotalCH size the LED arrays and are sent as the quantities of the coil
        /// and discrete-input reads. With at most eight bits the reply fits in one data byte, which
        /// is the only byte RefreshDOValue and RefreshDIValue read.
        /// </summary>
        private static byte DOTotalCH = 3;
        private static byte DITotalCH = 2;

        /// <summary>
        /// Delegate that writes one column of lvChOverview. idxColumn is a sub-item position and
        /// strVal[k] goes to row k. The same signature is used to marshal the call onto the UI
        /// thread through Control.Invoke.
        /// </summary>
        public delegate void DataListViewCallback(int idxColumn, string[] strVal);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labPollInterval;
        private System.Windows.Forms.NumericUpDown numPollInterval;
        private System.Windows.Forms.CheckBox chbxShowHex;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbxSelCh;
        private System.Windows.Forms.CheckBox chbxSetAIAll;
        private System.Windows.Forms.Button btnSetType;
        private System.Windows.Forms.ComboBox cbxAITypeCode;
        private System.Windows.Forms.Label labType;
        private System.Windows.Forms.GroupBox gbxDeviceSetting;
        private System.Windows.Forms.Button btnSetDeviceSetting;
        private System.Windows.Forms.ComboBox cbxFilterRejection;
        private System.Windows.Forms.Label labFilterRejection;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListView lvChOverview;

        /// <summary>
        /// Column headers. In Details view, sub-item position i shows under column i, so
        /// MainForm.IDX_COLUMN_TYPE, IDX_COLUMN_VALUE and IDX_COLUMN_CH_STATUS must point at
        /// "Type", "Value" and "Ch Status" in this order. Column 0 shows the row's own text, which
        /// is the channel number.
        /// </summary>
        readonly string[] DataAreaColumnNames = new string[] { "Ch", "Type", "Value", "Ch Status" };
        private System.Windows.Forms.Timer timerConnect;
        private System.Windows.Forms.Timer timerReqCmd;
        private System.Windows.Forms.Timer timerRefreshCNTStatus;
        private System.Windows.Forms.Timer timerRefreshDataValue;
        private NetworkConfig Diagnostic_NetworkConfig;
        private System.Windows.Forms.ImageList RSSI_ImgLEDList;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtRSSI;
        private System.Windows.Forms.Button btnGetRSSI;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListBox lbLog;
        private System.Windows.Forms.Button btnConfig;
        private System.Windows.Forms.Button LogClr;
        private System.Windows.Forms.ImageList DO_ImgLEDList;
        private System.Windows.Forms.ImageList DI_ImgLEDList;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label DI_MSB;
        private System.Windows.Forms.Label DI_LSB;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label DO_MSB;
        private System.Windows.Forms.Label DO_LSB;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox gbxSelAOCh;
        private System.Windows.Forms.ComboBox cbxAOSlewRate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chbxSetAOAll;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox cbxAOTypeCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label AO_label0;
        private System.Windows.Forms.Label labChCJCEnable;
        private System.Windows.Forms.NumericUpDown upAOCh0;
        private System.Windows.Forms.Label AO_label1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown upAOCh1;
        private System.Windows.Forms.CheckBox cbSetPOValue;
        private System.Windows.Forms.Button btnGetPOValue;
        private System.Windows.Forms.Button btnSetPOValue;
        private System.Windows.Forms.CheckBox cbSetSValue;
        private System.Windows.Forms.NumericUpDown nUDTimeout;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnGetSValue;
        private System.Windows.Forms.Button btnSetSValue;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;

        private bool[] m_byAIChEnable = new bool[m_byAITotalCh];
        private byte[] m_AISupportTypeCode;

        private byte[] m_AOSupportTypeCode;
        private byte[] m_AOSupportSlewRate;
        
        /// <summary>
        /// Display string of each AI channel's type. It is filled from DP.AI_CH_TypeCode on the
        /// parameter read and after a successful Set. RefreshAIValue writes it into the Type column
        /// on every refresh, so this array, not m_byAIChTypeCode, is what the list shows.
        /// </summary>
        private string[] szAIType = new string[m_byAITotalCh];

        LANNOTRA_TypeCodeString m_TypeCodeStringTable;
        LANNOTRA_SlewRateVString m_SlewRateVStringTable;
        LANNOTRA_SlewRateIString m_SlewRateIStringTable;
        /// <summary>
        /// Slew-rate codes per AO channel, kept separately for current and voltage types. Load sets
        /// every entry to 0.
        /// </summary>
        private byte[] m_byAOChSlewRateV = new byte[m_byAOTotalCh];
        private byte[] m_byAOChSlewRateI = new byte[m_byAOTotalCh];
        private byte AOTotalSupportSlewRate = 16;

        /// <summary>
        /// Stays false until a parameter-block reply (function 3, byte count 56) matches. While it
        /// is false, every poll tick repeats that read instead of polling values.
        /// </summary>
        private bool bFirstReadPar;
        /// <summary>
        /// Set at the end of Load. While it is false, cbxAOTypeCode_SelectedIndexChanged returns at
        /// once, so selections made during Load leave upAOCh0 with its designer range.
        /// </summary>
        private bool UIInitial;
        public DataListViewCallback UpdateDataListView;
        private byte[] m_byAIChTypeCode;
        /// <summary>
        /// Raw register bytes per AI channel, [ch,0] high and [ch,1] low, as they arrive in the
        /// input-register reply. The poll writes them and RefreshAIValue reads them.
        /// </summary>
        private byte[,] AIValue;
        /// <summary>
        /// Low byte of the 17th input register in the value read. RefreshAIValue and
        /// btnSetType_Click treat 1 as single-ended and any other value as differential.
        /// </summary>
        private byte AI_Select_Type;
        private byte[] m_byAOChTypeCode;
        private byte[,] AOValue;
        private byte AO_Select_Type;
        private byte AO_Select_SlewRateV;
        private byte AO_Select_SlewRateI;
        private string[] AOSlewRateV;
        private byte[] AOSupportSlewRateV;
        private string[] AOSlewRateI;
        private byte[] AOSupportSlewRateI;
        /// <summary>
        /// Two bytes per direction; bit n of byte 0 is channel n, and the poll writes only byte 0.
        /// </summary>
        private byte[] DOValue;
        /// <summary>
        /// Index of the DO picture last under the mouse. DOPB_MouseMove sets it and DOPB_Click
        /// reads it to choose the coil to toggle.
        /// </summary>
        private short DOPB_NowTag;
        private byte[] DIValue;
        private System.Threading.Thread Thread_CntToTCP;
        /// <summary>
        /// AI row last selected in lvChOverview, 0 until a row is picked. btnSetType_Click adds it
        /// to the first type register address.
        /// </summary>
        private byte SelectedCH;
        /// <summary>
        /// Count of poll exchanges that threw since the last matching value reply. Once it passes
        /// 20, the poll clears TCPSoc.bConnected.
        /// </summary>
        private byte ReadERIndex;
        private byte SelectedAOCH;
        private string _ipAddress;
        private DevicePar DP;
        private TCPSocket TCPSoc;
        private PublicFun PubFun;
        public PictureBox[] RSSI;
        public PictureBox[] DI;
        public PictureBox[] DO;

        #region "Form initialise ----------------------------------------"

        /// <summary>
        /// Parameterless constructor for the designer. It leaves _ipAddress, DP and TCPSoc unset,
        /// and every request path and timer reads them.
        /// </summary>
        public formDiagnostic_2026()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for one unit. It stores the address used for reconnects and window titles,
        /// the parameter block DP that supplies NetID and receives AI settings, and the socket
        /// wrapper every request goes through. All other setup happens in Load.
        /// </summary>
        public formDiagnostic_2026(string ip, DevicePar DP, TCPSocket TCPSoc) 
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _ipAddress = ip;
            this.DP = DP;
            this.TCPSoc = TCPSoc;
        }

        /// <summary>
        /// Disposes the designer container, which owns the four timers and three ImageLists created
        /// in InitializeComponent, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components!= null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formDiagnostic_2026));
            this.labPollInterval = new System.Windows.Forms.Label();
            this.numPollInterval = new System.Windows.Forms.NumericUpDown();
            this.chbxShowHex = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbLog = new System.Windows.Forms.ListBox();
            this.btnConfig = new System.Windows.Forms.Button();
            this.LogClr = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cbSetSValue = new System.Windows.Forms.CheckBox();
            this.nUDTimeout = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.btnGetSValue = new System.Windows.Forms.Button();
            this.btnSetSValue = new System.Windows.Forms.Button();
            this.cbSetPOValue = new System.Windows.Forms.CheckBox();
            this.btnGetPOValue = new System.Windows.Forms.Button();
            this.btnSetPOValue = new System.Windows.Forms.Button();
            this.AO_label1 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.upAOCh1 = new System.Windows.Forms.NumericUpDown();
            this.AO_label0 = new System.Windows.Forms.Label();
            this.labChCJCEnable = new System.Windows.Forms.Label();
            this.upAOCh0 = new System.Windows.Forms.NumericUpDown();
            this.gbxSelAOCh = new System.Windows.Forms.GroupBox();            
            this.cbxAOSlewRate = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chbxSetAOAll = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.cbxAOTypeCode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnGetRSSI = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtRSSI = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.DO_MSB = new System.Windows.Forms.Label();
            this.DO_LSB = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.DI_MSB = new System.Windows.Forms.Label();
            this.DI_LSB = new System.Windows.Forms.Label();
            this.gbxDeviceSetting = new System.Windows.Forms.GroupBox();
            this.btnSetDeviceSetting = new System.Windows.Forms.Button();
            this.cbxFilterRejection = new System.Windows.Forms.ComboBox();
            this.labFilterRejection = new System.Windows.Forms.Label();
            this.gbxSelCh = new System.Windows.Forms.GroupBox();
            this.chbxSetAIAll = new System.Windows.Forms.CheckBox();
            this.btnSetType = new System.Windows.Forms.Button();
            this.cbxAITypeCode = new System.Windows.Forms.ComboBox();
            this.labType = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvChOverview = new System.Windows.Forms.ListView();
            this.timerConnect = new System.Windows.Forms.Timer(this.components);
            this.timerReqCmd = new System.Windows.Forms.Timer(this.components);
            this.timerRefreshCNTStatus = new System.Windows.Forms.Timer(this.components);
            this.timerRefreshDataValue = new System.Windows.Forms.Timer(this.components);
            this.RSSI_ImgLEDList = new System.Windows.Forms.ImageList(this.components);
            this.DO_ImgLEDList = new System.Windows.Forms.ImageList(this.components);
            this.DI_ImgLEDList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numPollInterval)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upAOCh1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upAOCh0)).BeginInit();
            this.gbxSelAOCh.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            this.groupBox8.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.gbxDeviceSetting.SuspendLayout();
            this.gbxSelCh.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            this.numPollInterval.Location = new System.Drawing.Point(84, 26);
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
            // chbxShowHex
            // 
            this.chbxShowHex.AutoSize = true;
            this.chbxShowHex.Location = new System.Drawing.Point(160, 28);
            this.chbxShowHex.Name = "chbxShowHex";
            this.chbxShowHex.Size = new System.Drawing.Size(73, 17);
            this.chbxShowHex.TabIndex = 5;
            this.chbxShowHex.Text = "Show hex";
            this.chbxShowHex.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox6);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox5);
            this.panel1.Controls.Add(this.groupBox4);
            this.panel1.Controls.Add(this.gbxDeviceSetting);
            this.panel1.Controls.Add(this.gbxSelCh);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Location = new System.Drawing.Point(12, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(663, 617);
            this.panel1.TabIndex = 8;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lbLog);
            this.groupBox3.Controls.Add(this.btnConfig);
            this.groupBox3.Controls.Add(this.LogClr);
            this.groupBox3.Location = new System.Drawing.Point(267, 487);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(388, 119);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "System";
            // 
            // lbLog
            // 
            this.lbLog.FormattingEnabled = true;
            this.lbLog.Location = new System.Drawing.Point(11, 23);
            this.lbLog.Name = "lbLog";
            this.lbLog.Size = new System.Drawing.Size(267, 82);
            this.lbLog.TabIndex = 11;
            // 
            // btnConfig
            // 
            this.btnConfig.Location = new System.Drawing.Point(282, 23);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(96, 44);
            this.btnConfig.TabIndex = 5;
            this.btnConfig.Text = "Network\r\nConfiguration";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // LogClr
            // 
            this.LogClr.Location = new System.Drawing.Point(282, 73);
            this.LogClr.Name = "LogClr";
            this.LogClr.Size = new System.Drawing.Size(96, 32);
            this.LogClr.TabIndex = 4;
            this.LogClr.Text = "Log Clear";
            this.LogClr.UseVisualStyleBackColor = true;
            this.LogClr.Click += new System.EventHandler(this.LogClr_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cbSetSValue);
            this.groupBox6.Controls.Add(this.nUDTimeout);
            this.groupBox6.Controls.Add(this.label11);
            this.groupBox6.Controls.Add(this.btnGetSValue);
            this.groupBox6.Controls.Add(this.btnSetSValue);
            this.groupBox6.Controls.Add(this.cbSetPOValue);
            this.groupBox6.Controls.Add(this.btnGetPOValue);
            this.groupBox6.Controls.Add(this.btnSetPOValue);
            this.groupBox6.Controls.Add(this.AO_label1);
            this.groupBox6.Controls.Add(this.label10);
            this.groupBox6.Controls.Add(this.upAOCh1);
            this.groupBox6.Controls.Add(this.AO_label0);
            this.groupBox6.Controls.Add(this.labChCJCEnable);
            this.groupBox6.Controls.Add(this.upAOCh0);
            this.groupBox6.Controls.Add(this.gbxSelAOCh);
            this.groupBox6.Location = new System.Drawing.Point(16, 170);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(637, 146);
            this.groupBox6.TabIndex = 14;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Analog Output";
            // 
            // cbSetSValue
            // 
            this.cbSetSValue.AutoSize = true;
            this.cbSetSValue.Location = new System.Drawing.Point(17, 114);
            this.cbSetSValue.Name = "cbSetSValue";
            this.cbSetSValue.Size = new System.Drawing.Size(59, 17);
            this.cbSetSValue.TabIndex = 33;
            this.cbSetSValue.Text = "Enable";
            this.cbSetSValue.UseVisualStyleBackColor = true;
            // 
            // nUDTimeout
            // 
            this.nUDTimeout.Location = new System.Drawing.Point(174, 113);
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
            this.nUDTimeout.Size = new System.Drawing.Size(46, 20);
            this.nUDTimeout.TabIndex = 30;
            this.nUDTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nUDTimeout.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(224, 116);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(26, 13);
            this.label11.TabIndex = 32;
            this.label11.Text = "(ms)";
            // 
            // btnGetSValue
            // 
            this.btnGetSValue.Location = new System.Drawing.Point(257, 110);
            this.btnGetSValue.Name = "btnGetSValue";
            this.btnGetSValue.Size = new System.Drawing.Size(87, 25);
            this.btnGetSValue.TabIndex = 29;
            this.btnGetSValue.Text = "Get Safe Value";
            this.btnGetSValue.UseVisualStyleBackColor = true;
            // 
            // btnSetSValue
            // 
            this.btnSetSValue.Location = new System.Drawing.Point(80, 110);
            this.btnSetSValue.Name = "btnSetSValue";
            this.btnSetSValue.Size = new System.Drawing.Size(87, 25);
            this.btnSetSValue.TabIndex = 28;
            this.btnSetSValue.Text = "Set Safe Value";
            this.btnSetSValue.UseVisualStyleBackColor = true;
            // 
            // cbSetPOValue
            // 
            this.cbSetPOValue.AutoSize = true;
            this.cbSetPOValue.Location = new System.Drawing.Point(17, 80);
            this.cbSetPOValue.Name = "cbSetPOValue";
            this.cbSetPOValue.Size = new System.Drawing.Size(59, 17);
            this.cbSetPOValue.TabIndex = 27;
            this.cbSetPOValue.Text = "Enable";
            this.cbSetPOValue.UseVisualStyleBackColor = true;
            // 
            // btnGetPOValue
            // 
            this.btnGetPOValue.Location = new System.Drawing.Point(230, 76);
            this.btnGetPOValue.Name = "btnGetPOValue";
            this.btnGetPOValue.Size = new System.Drawing.Size(114, 25);
            this.btnGetPOValue.TabIndex = 26;
            this.btnGetPOValue.Text = "Get Power On Value";
            this.btnGetPOValue.UseVisualStyleBackColor = true;
            // 
            // btnSetPOValue
            // 
            this.btnSetPOValue.Location = new System.Drawing.Point(80, 76);
            this.btnSetPOValue.Name = "btnSetPOValue";
            this.btnSetPOValue.Size = new System.Drawing.Size(116, 25);
            this.btnSetPOValue.TabIndex = 25;
            this.btnSetPOValue.Text = "Set Power On Value";
            this.btnSetPOValue.UseVisualStyleBackColor = true;
            // 
            // AO_label1
            // 
            this.AO_label1.AutoSize = true;
            this.AO_label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AO_label1.Location = new System.Drawing.Point(201, 55);
            this.AO_label1.Name = "AO_label1";
            this.AO_label1.Size = new System.Drawing.Size(14, 13);
            this.AO_label1.TabIndex = 15;
            this.AO_label1.Text = "V";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(14, 53);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(55, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Channel:1";
            // 
            // upAOCh1
            // 
            this.upAOCh1.DecimalPlaces = 2;
            this.upAOCh1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upAOCh1.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.upAOCh1.Location = new System.Drawing.Point(80, 51);
            this.upAOCh1.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.upAOCh1.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.upAOCh1.Name = "upAOCh1";
            this.upAOCh1.Size = new System.Drawing.Size(116, 20);
            this.upAOCh1.TabIndex = 17;
            this.upAOCh1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.upAOCh1_MouseDown);
            // 
            // AO_label0
            // 
            this.AO_label0.AutoSize = true;
            this.AO_label0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AO_label0.Location = new System.Drawing.Point(201, 26);
            this.AO_label0.Name = "AO_label0";
            this.AO_label0.Size = new System.Drawing.Size(14, 13);
            this.AO_label0.TabIndex = 12;
            this.AO_label0.Text = "V";
            // 
            // labChCJCEnable
            // 
            this.labChCJCEnable.AutoSize = true;
            this.labChCJCEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labChCJCEnable.Location = new System.Drawing.Point(14, 26);
            this.labChCJCEnable.Name = "labChCJCEnable";
            this.labChCJCEnable.Size = new System.Drawing.Size(55, 13);
            this.labChCJCEnable.TabIndex = 13;
            this.labChCJCEnable.Text = "Channel:0";
            // 
            // upAOCh0
            // 
            this.upAOCh0.DecimalPlaces = 2;
            this.upAOCh0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upAOCh0.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.upAOCh0.Location = new System.Drawing.Point(80, 22);
            this.upAOCh0.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.upAOCh0.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.upAOCh0.Name = "upAOCh0";
            this.upAOCh0.Size = new System.Drawing.Size(116, 20);
            this.upAOCh0.TabIndex = 14;
            this.upAOCh0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.upAOCh0_MouseDown);
            // 
            // gbxSelAOCh
            // 
            this.gbxSelAOCh.Controls.Add(this.cbxAOSlewRate);
            this.gbxSelAOCh.Controls.Add(this.label2);
            this.gbxSelAOCh.Controls.Add(this.chbxSetAOAll);
            this.gbxSelAOCh.Controls.Add(this.button1);
            this.gbxSelAOCh.Controls.Add(this.cbxAOTypeCode);
            this.gbxSelAOCh.Controls.Add(this.label1);
            this.gbxSelAOCh.Location = new System.Drawing.Point(358, 19);
            this.gbxSelAOCh.Name = "gbxSelAOCh";
            this.gbxSelAOCh.Size = new System.Drawing.Size(262, 116);
            this.gbxSelAOCh.TabIndex = 11;
            this.gbxSelAOCh.TabStop = false;
            this.gbxSelAOCh.Text = "Selected Channel";
            // 
            // cbxAOSlewRate
            // 
            this.cbxAOSlewRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAOSlewRate.FormattingEnabled = true;
            this.cbxAOSlewRate.Location = new System.Drawing.Point(74, 79);
            this.cbxAOSlewRate.Name = "cbxAOSlewRate";
            this.cbxAOSlewRate.Size = new System.Drawing.Size(119, 21);
            this.cbxAOSlewRate.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Slew Rate";
            // 
            // chbxSetAOAll
            // 
            this.chbxSetAOAll.AutoSize = true;
            this.chbxSetAOAll.Location = new System.Drawing.Point(14, 18);
            this.chbxSetAOAll.Name = "chbxSetAOAll";
            this.chbxSetAOAll.Size = new System.Drawing.Size(56, 17);
            this.chbxSetAOAll.TabIndex = 1;
            this.chbxSetAOAll.Text = "Set All";
            this.chbxSetAOAll.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(200, 39);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(55, 61);
            this.button1.TabIndex = 3;
            this.button1.Text = "Set";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // cbxAOTypeCode
            // 
            this.cbxAOTypeCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAOTypeCode.FormattingEnabled = true;
            this.cbxAOTypeCode.Location = new System.Drawing.Point(74, 41);
            this.cbxAOTypeCode.Name = "cbxAOTypeCode";
            this.cbxAOTypeCode.Size = new System.Drawing.Size(119, 21);
            this.cbxAOTypeCode.TabIndex = 2;
            this.cbxAOTypeCode.SelectedIndexChanged += new System.EventHandler(this.cbxAOTypeCode_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Type";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnGetRSSI);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtRSSI);
            this.groupBox1.Controls.Add(this.labPollInterval);
            this.groupBox1.Controls.Add(this.chbxShowHex);
            this.groupBox1.Controls.Add(this.numPollInterval);
            this.groupBox1.Location = new System.Drawing.Point(16, 487);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(239, 119);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Display Setting";
            // 
            // btnGetRSSI
            // 
            this.btnGetRSSI.Location = new System.Drawing.Point(174, 77);
            this.btnGetRSSI.Name = "btnGetRSSI";
            this.btnGetRSSI.Size = new System.Drawing.Size(55, 25);
            this.btnGetRSSI.TabIndex = 11;
            this.btnGetRSSI.Text = "Get";
            this.btnGetRSSI.UseVisualStyleBackColor = true;
            this.btnGetRSSI.Click += new System.EventHandler(this.btnGetRSSI_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "RSSI Value";
            // 
            // txtRSSI
            // 
            this.txtRSSI.Enabled = false;
            this.txtRSSI.Location = new System.Drawing.Point(84, 89);
            this.txtRSSI.Name = "txtRSSI";
            this.txtRSSI.Size = new System.Drawing.Size(63, 20);
            this.txtRSSI.TabIndex = 19;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.groupBox9);
            this.groupBox5.Controls.Add(this.groupBox8);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.DO_MSB);
            this.groupBox5.Controls.Add(this.DO_LSB);
            this.groupBox5.Location = new System.Drawing.Point(206, 322);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(447, 158);
            this.groupBox5.TabIndex = 13;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Digital Output";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.checkBox2);
            this.groupBox9.Controls.Add(this.numericUpDown2);
            this.groupBox9.Controls.Add(this.label7);
            this.groupBox9.Controls.Add(this.button4);
            this.groupBox9.Controls.Add(this.button5);
            this.groupBox9.Location = new System.Drawing.Point(135, 85);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(302, 63);
            this.groupBox9.TabIndex = 27;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Safe Value of DO";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(16, 29);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(59, 17);
            this.checkBox2.TabIndex = 24;
            this.checkBox2.Text = "Enable";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(148, 27);
            this.numericUpDown2.Maximum = new decimal(new int[] {
            25000,
            0,
            0,
            0});
            this.numericUpDown2.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(46, 20);
            this.numericUpDown2.TabIndex = 21;
            this.numericUpDown2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDown2.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(195, 29);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "(ms)";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(221, 25);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(73, 25);
            this.button4.TabIndex = 14;
            this.button4.Text = "Get Value";
            this.button4.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(75, 25);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(69, 25);
            this.button5.TabIndex = 13;
            this.button5.Text = "Set Value";
            this.button5.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.checkBox1);
            this.groupBox8.Controls.Add(this.button2);
            this.groupBox8.Controls.Add(this.button3);
            this.groupBox8.Location = new System.Drawing.Point(135, 14);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(304, 65);
            this.groupBox8.TabIndex = 26;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Power On Value of DO";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(16, 29);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(59, 17);
            this.checkBox1.TabIndex = 24;
            this.checkBox1.Text = "Enable";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(198, 25);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(96, 25);
            this.button2.TabIndex = 12;
            this.button2.Text = "Get Value";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(75, 25);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(96, 25);
            this.button3.TabIndex = 11;
            this.button3.Text = "Set Value";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(29, 75);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(37, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "(CH:1)";
            // 
            // DO_MSB
            // 
            this.DO_MSB.AutoSize = true;
            this.DO_MSB.Location = new System.Drawing.Point(6, 128);
            this.DO_MSB.Name = "DO_MSB";
            this.DO_MSB.Size = new System.Drawing.Size(63, 13);
            this.DO_MSB.TabIndex = 21;
            this.DO_MSB.Text = "MSB (CH:2)";
            // 
            // DO_LSB
            // 
            this.DO_LSB.AutoSize = true;
            this.DO_LSB.Location = new System.Drawing.Point(6, 22);
            this.DO_LSB.Name = "DO_LSB";
            this.DO_LSB.Size = new System.Drawing.Size(60, 13);
            this.DO_LSB.TabIndex = 21;
            this.DO_LSB.Text = "LSB (CH:0)";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.DI_MSB);
            this.groupBox4.Controls.Add(this.DI_LSB);
            this.groupBox4.Location = new System.Drawing.Point(16, 322);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(167, 158);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Digital Input";
            // 
            // DI_MSB
            // 
            this.DI_MSB.AutoSize = true;
            this.DI_MSB.Location = new System.Drawing.Point(11, 109);
            this.DI_MSB.Name = "DI_MSB";
            this.DI_MSB.Size = new System.Drawing.Size(63, 13);
            this.DI_MSB.TabIndex = 21;
            this.DI_MSB.Text = "MSB (CH:1)";
            // 
            // DI_LSB
            // 
            this.DI_LSB.AutoSize = true;
            this.DI_LSB.Location = new System.Drawing.Point(11, 43);
            this.DI_LSB.Name = "DI_LSB";
            this.DI_LSB.Size = new System.Drawing.Size(60, 13);
            this.DI_LSB.TabIndex = 21;
            this.DI_LSB.Text = "LSB (CH:0)";
            // 
            // gbxDeviceSetting
            // 
            this.gbxDeviceSetting.Controls.Add(this.btnSetDeviceSetting);
            this.gbxDeviceSetting.Controls.Add(this.cbxFilterRejection);
            this.gbxDeviceSetting.Controls.Add(this.labFilterRejection);
            this.gbxDeviceSetting.Location = new System.Drawing.Point(335, 98);
            this.gbxDeviceSetting.Name = "gbxDeviceSetting";
            this.gbxDeviceSetting.Size = new System.Drawing.Size(300, 53);
            this.gbxDeviceSetting.TabIndex = 10;
            this.gbxDeviceSetting.TabStop = false;
            this.gbxDeviceSetting.Text = "Device Setting";
            // 
            // btnSetDeviceSetting
            // 
            this.btnSetDeviceSetting.Location = new System.Drawing.Point(239, 17);
            this.btnSetDeviceSetting.Name = "btnSetDeviceSetting";
            this.btnSetDeviceSetting.Size = new System.Drawing.Size(55, 25);
            this.btnSetDeviceSetting.TabIndex = 11;
            this.btnSetDeviceSetting.Text = "Set";
            this.btnSetDeviceSetting.UseVisualStyleBackColor = true;
            this.btnSetDeviceSetting.Click += new System.EventHandler(this.btnSetDeviceSetting_Click);
            // 
            // cbxFilterRejection
            // 
            this.cbxFilterRejection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFilterRejection.FormattingEnabled = true;
            this.cbxFilterRejection.Location = new System.Drawing.Point(88, 19);
            this.cbxFilterRejection.Name = "cbxFilterRejection";
            this.cbxFilterRejection.Size = new System.Drawing.Size(144, 21);
            this.cbxFilterRejection.TabIndex = 9;
            // 
            // labFilterRejection
            // 
            this.labFilterRejection.AutoSize = true;
            this.labFilterRejection.Location = new System.Drawing.Point(6, 22);
            this.labFilterRejection.Name = "labFilterRejection";
            this.labFilterRejection.Size = new System.Drawing.Size(77, 13);
            this.labFilterRejection.TabIndex = 0;
            this.labFilterRejection.Text = "Filter Rejection";
            // 
            // gbxSelCh
            // 
            this.gbxSelCh.Controls.Add(this.chbxSetAIAll);
            this.gbxSelCh.Controls.Add(this.btnSetType);
            this.gbxSelCh.Controls.Add(this.cbxAITypeCode);
            this.gbxSelCh.Controls.Add(this.labType);
            this.gbxSelCh.Location = new System.Drawing.Point(335, 26);
            this.gbxSelCh.Name = "gbxSelCh";
            this.gbxSelCh.Size = new System.Drawing.Size(300, 69);
            this.gbxSelCh.TabIndex = 9;
            this.gbxSelCh.TabStop = false;
            this.gbxSelCh.Text = "Selected Channel";
            // 
            // chbxSetAIAll
            // 
            this.chbxSetAIAll.AutoSize = true;
            this.chbxSetAIAll.Location = new System.Drawing.Point(8, 18);
            this.chbxSetAIAll.Name = "chbxSetAIAll";
            this.chbxSetAIAll.Size = new System.Drawing.Size(56, 17);
            this.chbxSetAIAll.TabIndex = 1;
            this.chbxSetAIAll.Text = "Set All";
            this.chbxSetAIAll.UseVisualStyleBackColor = true;
            // 
            // btnSetType
            // 
            this.btnSetType.Location = new System.Drawing.Point(239, 34);
            this.btnSetType.Name = "btnSetType";
            this.btnSetType.Size = new System.Drawing.Size(55, 25);
            this.btnSetType.TabIndex = 3;
            this.btnSetType.Text = "Set";
            this.btnSetType.UseVisualStyleBackColor = true;
            this.btnSetType.Click += new System.EventHandler(this.btnSetType_Click);
            // 
            // cbxAITypeCode
            // 
            this.cbxAITypeCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAITypeCode.FormattingEnabled = true;
            this.cbxAITypeCode.Location = new System.Drawing.Point(88, 36);
            this.cbxAITypeCode.Name = "cbxAITypeCode";
            this.cbxAITypeCode.Size = new System.Drawing.Size(144, 21);
            this.cbxAITypeCode.TabIndex = 2;
            // 
            // labType
            // 
            this.labType.AutoSize = true;
            this.labType.Location = new System.Drawing.Point(6, 39);
            this.labType.Name = "labType";
            this.labType.Size = new System.Drawing.Size(31, 13);
            this.labType.TabIndex = 0;
            this.labType.Text = "Type";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lvChOverview);
            this.groupBox2.Location = new System.Drawing.Point(16, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(637, 159);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Analog Input";
            // 
            // lvChOverview
            // 
            this.lvChOverview.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.lvChOverview.FullRowSelect = true;
            this.lvChOverview.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvChOverview.HideSelection = false;
            this.lvChOverview.Location = new System.Drawing.Point(17, 23);
            this.lvChOverview.Name = "lvChOverview";
            this.lvChOverview.Size = new System.Drawing.Size(281, 118);
            this.lvChOverview.TabIndex = 10;
            this.lvChOverview.UseCompatibleStateImageBehavior = false;
            this.lvChOverview.View = System.Windows.Forms.View.Details;
            this.lvChOverview.SelectedIndexChanged += new System.EventHandler(this.lvChOverview_SelectedIndexChanged);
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
            this.timerRefreshDataValue.Interval = 500;
            this.timerRefreshDataValue.Tick += new System.EventHandler(this.timerRefreshDataValue_Tick);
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
            // DO_ImgLEDList
            // 
            this.DO_ImgLEDList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DO_ImgLEDList.ImageStream")));
            this.DO_ImgLEDList.TransparentColor = System.Drawing.Color.Transparent;
            this.DO_ImgLEDList.Images.SetKeyName(0, "LedB");
            this.DO_ImgLEDList.Images.SetKeyName(1, "LedR");
            this.DO_ImgLEDList.Images.SetKeyName(2, "LedY");
            this.DO_ImgLEDList.Images.SetKeyName(3, "LedG");
            // 
            // DI_ImgLEDList
            // 
            this.DI_ImgLEDList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DI_ImgLEDList.ImageStream")));
            this.DI_ImgLEDList.TransparentColor = System.Drawing.Color.Transparent;
            this.DI_ImgLEDList.Images.SetKeyName(0, "LedB");
            this.DI_ImgLEDList.Images.SetKeyName(1, "LedR");
            this.DI_ImgLEDList.Images.SetKeyName(2, "LedY");
            this.DI_ImgLEDList.Images.SetKeyName(3, "LedG");
            // 
            // formDiagnostic_2026
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 641);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "formDiagnostic_2026";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WF-2026";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formDiagnostic_2026_FormClosed);
            this.Load += new System.EventHandler(this.formDiagnostic_2026_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numPollInterval)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUDTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upAOCh1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upAOCh0)).EndInit();
            this.gbxSelAOCh.ResumeLayout(false);
            this.gbxSelAOCh.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.gbxDeviceSetting.ResumeLayout(false);
            this.gbxDeviceSetting.PerformLayout();
            this.gbxSelCh.ResumeLayout(false);
            this.gbxSelCh.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Rebuilds the columns from the given names. ListView.Clear removes items as well as
        /// columns, so this must run before any rows are added, as it does in Load.
        /// AdjustListViewColumns then sizes the new columns.
        /// </summary>
        private static void SetListViewColumns(ref System.Windows.Forms.ListView listView, string[] columns)
        {
            listView.Clear();

            for (int i = 0; i < columns.Length; i++)
            {
                System.Windows.Forms.ColumnHeader header = new ColumnHeader();
                header.Text = columns[i];
                listView.Columns.Add(header);
            }

            AdjustListViewColumns(ref listView);
        }
        /// <summary>
        /// Fills a combo box and preselects the first entry when there is one. Setting
        /// SelectedIndex raises SelectedIndexChanged, so any handler on the box runs during this
        /// call. BeginUpdate and EndUpdate hold off repainting while items are added.
        /// </summary>
        private void SetComboBox(ComboBox cbxToSet, string[] szItem)
        {
            cbxToSet.BeginUpdate();
            cbxToSet.Items.Clear();
            for (int i = 0; i < szItem.Length; i++)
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
        /// Fills the AI type list and keeps a copy of the codes in the same order, so the code at
        /// combo position k is m_AISupportTypeCode[k]. This mapping holds only when szType and
        /// byCode have the same length.
        /// </summary>
        public void SetAITypeComboBox(string[] szType, byte[] byCode)
        {
            SetComboBox(cbxAITypeCode, szType);
            m_AISupportTypeCode = new byte[byCode.Length];
            Array.Copy(byCode, m_AISupportTypeCode, byCode.Length);
        }
        /// <summary>
        /// Same pairing for AO types; position k of cbxAOTypeCode maps to m_AOSupportTypeCode[k].
        /// </summary>
        public void SetAOTypeComboBox(string[] szType, byte[] byCode)
        {
            SetComboBox(cbxAOTypeCode, szType);
            m_AOSupportTypeCode = new byte[byCode.Length];
            Array.Copy(byCode, m_AOSupportTypeCode, byCode.Length);
        }
        /// <summary>
        /// Each call replaces m_AOSupportSlewRate, so it holds the codes of whichever slew list
        /// (current or voltage) was filled last.
        /// </summary>
        public void SetAOSlewRateComboBox(string[] szType, byte[] byCode)
        {
            SetComboBox(cbxAOSlewRate, szType);
            m_AOSupportSlewRate = new byte[byCode.Length];
            Array.Copy(byCode, m_AOSupportSlewRate, byCode.Length);
        }

        /// <summary>
        /// Column 0 always autosizes; width -2 fits the heading. Every other column autosizes if
        /// any row has text in it and gets width 0 when all rows are empty there, which hides data
        /// columns that have no text yet. Each item needs at least as many sub-items as there are
        /// columns, or SubItems[i] throws.
        /// </summary>
        private static void AdjustListViewColumns(ref System.Windows.Forms.ListView listView)
        {
            listView.BeginUpdate();
            for (int i = 0; i < listView.Columns.Count; ++i)
            {
                if (i == 0)
                {
                    listView.Columns[i].Width = -2;
                }
                else
                {
                    bool columnIsEmpty = true;
                    foreach (ListViewItem item in listView.Items)
                    {
                        if (item.SubItems[i].Text != "")
                        {
                            columnIsEmpty = false;
                            listView.Columns[i].Width = -2;
                            break;
                        }
                    }

                    if (columnIsEmpty)
                    {
                        listView.Columns[i].Width = 0;
                    }
                }
            }
            listView.EndUpdate();
        }

        /// <summary>
        /// Sizes the form's own list. It runs after every refresh, so a hidden column reappears as
        /// soon as it has text.
        /// </summary>
        public void AdjustListViewColumns()
        {
            AdjustListViewColumns(ref lvChOverview);
        }

        #endregion

        #region Forms Events ---------------------------------------------------

        /// <summary>
        /// Builds the buffers, LED pictures, combo lists and list rows, then sets UIInitial, the
        /// list callback and the connect thread. The poll and refresh timers are enabled in the
        /// designer, but WinForms timers raise Tick through the UI message loop, so they cannot
        /// tick before Load returns and finds everything allocated.
        /// </summary>
        private void formDiagnostic_2026_Load(object sender, System.EventArgs e)
        {
            byte i, j;
            ListViewItem item;

            // Instantiaion of Type Code String table.
            m_TypeCodeStringTable = new LANNOTRA_TypeCodeString();
            m_SlewRateVStringTable = new LANNOTRA_SlewRateVString();
            m_SlewRateIStringTable = new LANNOTRA_SlewRateIString();
            
            // 当前支持的类型数
            byte AITotalSupportTypeCode = 8;
            m_byAIChTypeCode = new byte[m_byAITotalCh];
            byte[] byAISupportTypeCode;
            string[] szAISupportType;
			
            // 当前支持的类型数
            byte AOTotalSupportTypeCode = 6;
            m_byAOChTypeCode = new byte[m_byAOTotalCh];
            byte[] byAOSupportTypeCode;
            string[] szAOSupportType;

            // Define the PictureBox array
            RSSI = new PictureBox[4];
            DO = new PictureBox[DOTotalCH];
            DI = new PictureBox[DITotalCH];

            // Instantiation
            PubFun = new PublicFun();
            // Two raw bytes per AI and AO channel. DIValue and DOValue have two bytes each, of
            // which the reads fill the first.
            AIValue = new byte[m_byAITotalCh, 2];
            AOValue = new byte[m_byAOTotalCh, 2];
            DIValue = new byte[2];
            DOValue = new byte[2];

            // Create new PictureBox for RSSI diaply
            for (i = 0; i < 3; i++)
            {
                RSSI[i] = new PictureBox();
                RSSI[i].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                // The three RSSI pictures sit 21 px apart just above txtRSSI. With txtRSSI at (84,
                // 89) they land at (82, 66), (103, 66) and (124, 66).
                RSSI[i].Location = new Point(txtRSSI.Location.X - 2 + 21 * i, txtRSSI.Location.Y - 23);
                RSSI[i].Size = new Size(24, 24);
                RSSI[i].Tag = i;                            // Set PictureBox Tag = CH number
                RSSI[i].BringToFront();                     // In the front used to display OD status
                this.groupBox1.Controls.Add(RSSI[i]);       // Add to controls
            }

            for (i = 0; i < DITotalCH; i++)
            {
                DI[i] = new PictureBox();

                // Default display black picture
                DI[i].Image = this.DI_ImgLEDList.Images[(int)ImgList.LED_Black];

                // DI pictures step 62 px down from the LSB label. With DI_LSB at (11, 43), channel
                // 0 goes to (76, 38) and channel 1 to (76, 100), next to the MSB label.
                if (i < 8)
                {
                    DI[i].Location = new Point(DI_LSB.Location.X + 65, DI_LSB.Location.Y - 5 + 62 * i);
                }
                else
                {
                    DI[i].Location = new Point(DI_LSB.Location.X + 65 * (i - 8), DI_LSB.Location.Y - 5 + 63 * i);
                }
                DI[i].Size = new Size(48, 24);
                DI[i].Tag = i;                              // Set PictureBox Tag = index
                DI[i].BringToFront();                       // In the front used to display OD status
                this.groupBox4.Controls.Add(DI[i]);         // Add to controls
            }

            for (i = 0; i < DOTotalCH; i++)
            {
                DO[i] = new PictureBox();
                DO[i].Image = this.DO_ImgLEDList.Images[(int)ImgList.LED_Black];

                if (i < 8)
                {
                    // With DO_LSB at (6, 22), the three DO pictures land at (71, 17), (71, 66) and
                    // (71, 115), 49 px apart.
                    DO[i].Location = new Point(DO_LSB.Location.X + 65, DO_LSB.Location.Y - 5 + 49 * i);
                }
                else
                {
                    DO[i].Location = new Point(DO_LSB.Location.X + 65 * (i - 8), DO_LSB.Location.Y - 5 + 61 * i);
                }
                DO[i].Size = new Size(48, 24);
                DO[i].Tag = i;                              // Set PictureBox Tag = index
                DO[i].BringToFront();                       // In the front used to display OD status

                DO[i].Tag = i;                              // Set PictureBox Tag = index
                // Only the DO pictures react to the mouse. MouseMove records which one is under
                // the pointer and shows a hand cursor, and Click sends the toggle for that index.
                DO[i].MouseMove += new MouseEventHandler(DOPB_MouseMove);
                DO[i].MouseLeave += new System.EventHandler(DOPB_MouseLeave);
                DO[i].Click += new System.EventHandler(this.DOPB_Click);
                this.groupBox5.Controls.Add(DO[i]);         // Add to controls
            }
            
            // Columns are set up first because the Clear inside SetListViewColumns would also drop
            // any rows already added.
            SetListViewColumns(ref lvChOverview, DataAreaColumnNames);
                       
            // Every AI channel starts as DIFF_mVOLT500mV, so the Type column has text before the
            // device has been read.
            for (i = 0; i < m_byAITotalCh; i++)
            {
                m_byAIChTypeCode[i] = (byte)TypeCode.DIFF_mVOLT500mV;
            }

            byAISupportTypeCode = new byte[AITotalSupportTypeCode];
            szAISupportType = new string[AITotalSupportTypeCode];
            // Builds the eight offered AI type codes in a fixed order. Position k here becomes
            // position k in cbxAITypeCode, and RefreshType later finds a device code's position by
            // binary search over this order.
            for (i = 0; i < AITotalSupportTypeCode; i++)
            {
                switch (i)
                {
                    case 0:
                        byAISupportTypeCode[i] = (byte)TypeCode.DIFF_mVOLT150mV;
                        break;
                    case 1:
                        byAISupportTypeCode[i] = (byte)TypeCode.DIFF_mVOLT500mV;
                        break;
                    case 2:
                        byAISupportTypeCode[i] = (byte)TypeCode.DIFF_VOLT5V;
                        break;
                    case 3:
                        byAISupportTypeCode[i] = (byte)TypeCode.DIFF_VOLT10V;
                        break;
                    case 4:
                        byAISupportTypeCode[i] = (byte)TypeCode.DIFF_mA0_20;
                        break;
                    case 5:
                        byAISupportTypeCode[i] = (byte)TypeCode.DIFF_mA4_20;
                        break;
                    case 6:
                        byAISupportTypeCode[i] = (byte)TypeCode.DIFF_OHM300;
                        break;
                    case 7:
                        byAISupportTypeCode[i] = (byte)TypeCode.DIFF_NA;
                        break;
                }
            }
            for (i = 0; i < AITotalSupportTypeCode; i++)
            {
                // Labels come from the LANNOTRA_TypeCodeString indexer, which is keyed by the type
                // code itself.
                szAISupportType[i] = m_TypeCodeStringTable[byAISupportTypeCode[i]];
            }
            SetAITypeComboBox(szAISupportType, byAISupportTypeCode);

            for (i = 0; i < m_byAOTotalCh; i++)
            {
                // AO channels default to V_N10_P10, which is position 3 of the AO list built next.
                m_byAOChTypeCode[i] = (byte)TypeCode.V_N10_P10;
            }
            byAOSupportTypeCode = new byte[AOTotalSupportTypeCode];
            szAOSupportType = new string[AOTotalSupportTypeCode];
            // Six AO codes. The cases in cbxAOTypeCode_SelectedIndexChanged rely on this order
            // through MainForm.AOIndex.
            for (i = 0; i < AOTotalSupportTypeCode; i++)
            {
                switch (i)
                {
                    case 0:
                        byAOSupportTypeCode[i] = (byte)TypeCode.mA_0_20;
                        break;
                    case 1:
                        byAOSupportTypeCode[i] = (byte)TypeCode.mA_4_20;
                        break;
                    case 2:
                        byAOSupportTypeCode[i] = (byte)TypeCode.V_0_10;
                        break;
                    case 3:
                        byAOSupportTypeCode[i] = (byte)TypeCode.V_N10_P10;
                        break;
                    case 4:
                        byAOSupportTypeCode[i] = (byte)TypeCode.V_0_5;
                        break;
                    case 5:
                        byAOSupportTypeCode[i] = (byte)TypeCode.V_N5_P5;
                        break;
                }
            }
            for (i = 0; i < AOTotalSupportTypeCode; i++)
            {
                szAOSupportType[i] = m_TypeCodeStringTable[byAOSupportTypeCode[i]];
            }
            SetAOTypeComboBox(szAOSupportType, byAOSupportTypeCode);

            // Selects V_N10_P10. UIInitial is still false, so the change handler returns at once
            // and upAOCh0 keeps its designer range of -10 to 10 with a 0.2 step, which already
            // fits this type.
            this.cbxAOTypeCode.SelectedIndex = 3;

            for (i = 0; i < m_byAOTotalCh; i++)
            {
                m_byAOChSlewRateI[i] = 0;
            }

            AOSupportSlewRateI = new byte[AOTotalSupportSlewRate];
            AOSlewRateI = new string[AOTotalSupportSlewRate];
            for (i = 0; i < AOTotalSupportSlewRate; i++)
            {
                // Slew codes are 0 to 15, so in both slew lists a combo position equals its code.
                AOSupportSlewRateI[i] = i;
            }
            for (i = 0; i < AOTotalSupportSlewRate; i++)
            {
                AOSlewRateI[i] = m_SlewRateIStringTable[AOSupportSlewRateI[i]];
            }
            SetAOSlewRateComboBox(AOSlewRateI, AOSupportSlewRateI);

            for (i = 0; i < m_byAOTotalCh; i++)
            {
                m_byAOChSlewRateV[i] = 0;
            }

            AOSupportSlewRateV = new byte[AOTotalSupportSlewRate];
            AOSlewRateV = new string[AOTotalSupportSlewRate];
            for (i = 0; i < AOTotalSupportSlewRate; i++)
            {
                AOSupportSlewRateV[i] = i;
            }
            for (i = 0; i < AOTotalSupportSlewRate; i++)
            {
                AOSlewRateV[i] = m_SlewRateVStringTable[AOSupportSlewRateV[i]];
            }
            // The voltage list is filled second, so the slew box ends up showing voltage rates,
            // with their codes in m_AOSupportSlewRate, to match the voltage type selected above.
            SetAOSlewRateComboBox(AOSlewRateV, AOSupportSlewRateV);

            // A position in this list is the filter index sent to and read from the device: 0
            // shows "60Hz" and 1 shows "50Hz".
            SetComboBox(cbxFilterRejection, new string[] {"60Hz", "50Hz"});
            
            this.lvChOverview.BeginUpdate();

            // One row per AI channel. The item text is the channel number, followed by
            // NUM_DATACOLUMN empty sub-items so that the IDX_COLUMN_* positions exist. Value and
            // Ch Status show "*****" until data arrives.
            for (i = 0; i < m_byAITotalCh; i++)
            {
                item = new ListViewItem(i.ToString());
                for (j = 0; j < MainForm.NUM_DATACOLUMN; j++)
                {
                    item.SubItems.Add("");
                }
                item.SubItems[MainForm.IDX_COLUMN_TYPE].Text = m_TypeCodeStringTable[m_byAIChTypeCode[i]];
                item.SubItems[MainForm.IDX_COLUMN_VALUE].Text = "*****";
                item.SubItems[MainForm.IDX_COLUMN_CH_STATUS].Text = "*****";

                this.lvChOverview.Items.Add(item);
            }
          
            this.lvChOverview.EndUpdate();
            this.AdjustListViewColumns();

            // From here on, AO type changes reconfigure upAOCh0.
            this.UIInitial = true;
            timerConnect.Enabled = true;
            // The callback must exist before any tick, because timerReqCmd_Tick and RefreshAIValue
            // call it without a null check.
            UpdateDataListView = new DataListViewCallback(this.DataListView_ThreadUpdate);

            // 2014/7/9 Replace Timer by Thread
            Thread_CntToTCP = new System.Threading.Thread(new System.Threading.ThreadStart(this.ConnectToTCP));
            // A background thread does not keep the process alive after the window closes. It
            // retries the connection once a second while TCPSoc.bConnected is false.
            Thread_CntToTCP.IsBackground = true;
            Thread_CntToTCP.Start();
        }
        protected void DOPB_MouseMove(object sender, System.EventArgs e)
        {
            PictureBox CurrentDO = (PictureBox)sender;
            // Tag holds the byte index assigned in Load; Convert.ToInt16 accepts any boxed
            // integral value.
            DOPB_NowTag = Convert.ToInt16(CurrentDO.Tag);

            this.Cursor = Cursors.Hand;
        }
        protected void DOPB_MouseLeave(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Toggles one digital output with Modbus function 5 (write single coil), based on the last
        /// polled state. If bit DOPB_NowTag of DOValue is clear it sends ON, otherwise OFF. For
        /// example, DOValue[0] = 0x05 with tag 1 finds bit 1 clear, so ON is sent. The LED changes
        /// only when the next poll reads the coils back.
        /// </summary>
        protected void DOPB_Click(object sender, System.EventArgs e)
        {
            byte ReqDataCount = 0;
            byte ReqFC = 0;
            byte ReqSetON = 0;
            bool bSent = true;

            byte[] sendData = new byte[255];
            byte[] sendHeaderData = new byte[8]; 

            // 暂停轮询定时器
            this.timerReqCmd.Stop();
            // Stopping and later restarting timerReqCmd also restarts its interval, so the next
            // poll comes one full interval after this exchange.
            this.timerReqCmd.Enabled = false;

            // 当连接断开时，不能再进行读取操作
            if (this.TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                // 清零
                Array.Clear(sendData, 0, 255);

                // Six bytes: unit id, function code, two address bytes and two value bytes. The
                // count is both the MBAP length field and the number of PDU bytes copied after the
                // 6-byte header.
                ReqDataCount = 6;
                ReqFC = 5;

                // 操作状态
                if (DOPB_NowTag < 8)
                {
                    if (((DOValue[0] >> DOPB_NowTag) & 0x01) != 1)
                    {
                        // A Modbus coil write sends ON as 0xFF00 and OFF as 0x0000, so only the
                        // high byte varies and the byte after it stays 0.
                        ReqSetON = 0xFF;
                    }
                    else
                    {
                        ReqSetON = 0x00;
                    }
                }
                else
                {
                    if (((DOValue[1] >> (DOPB_NowTag - 8)) & 0x01) != 1)
                    {
                        ReqSetON = 0xFF;
                    }
                    else
                    {
                        ReqSetON = 0x00;
                    }
                }

                // 设置Modbus/TCP Header, Length = Data + 2
                sendHeaderData[0] = 0x00;
                // Transaction and protocol ids are zero and the length high byte is zero, so a
                // frame's length must stay below 256.
                sendHeaderData[1] = 0x00;
                sendHeaderData[2] = 0x00;
                sendHeaderData[3] = 0x00;
                sendHeaderData[4] = 0x00;
                sendHeaderData[5] = ReqDataCount;

                // 功能码+数据
                sendData[0] = DP.NetID[0];
                sendData[1] = ReqFC;
                // The coil address is the DO index, high byte first; tag 2 gives 0x00 0x02.
                sendData[2] = Convert.ToByte((DOPB_NowTag >> 8) & 0xFF);
                sendData[3] = Convert.ToByte(DOPB_NowTag & 0xFF);
                sendData[4] = ReqSetON;
                sendData[5] = 0x00;

                // The header goes to bytes 0 to 5 of TCPSoc.SendBufer and the PDU from byte 6.
                // Only 6 + ReqDataCount bytes are sent, so older bytes further on in the buffer
                // never go out.
                Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(sendData, 0, TCPSoc.SendBufer, 6, ReqDataCount);

                // 发送并检查
                try
                {
                    TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);
                }
                catch
                {
                    PutMeesageToLog("Digital Output Error !");
                    bSent = false;
                }

                if (bSent)
                {
                    // 接收反馈
                    try
                    {
                        TCPSoc.ReceiveBufer = new byte[256];
                        // A single Receive is taken as the whole reply. A write-coil reply echoes
                        // the request, so byte 6 is the unit id, byte 7 the function code and byte
                        // 10 the high byte of the written value. Any mismatch, including a reply
                        // whose function code has 0x80 added, is logged.
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) ||
                            (TCPSoc.ReceiveBufer[7] != ReqFC) ||
                            (TCPSoc.ReceiveBufer[10] != ReqSetON))
                        {
                            PutMeesageToLog("Digital Output Error !");
                        }
                    }
                    catch
                    {
                        PutMeesageToLog("Digital Output Error !");
                    }
                }
            }

            this.timerReqCmd.Start();
            this.timerReqCmd.Enabled = true;
        }
        private void timerConnect_Tick(object sender, System.EventArgs e)
        {
        }

        private void formDiagnostic_2026_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Polling stops first, so no tick uses the socket while it is being closed.
            this.timerReqCmd.Enabled = false;

            // The reconnect thread is aborted before the socket is shut down, so that it cannot
            // open a new connection in between.
            if (Thread_CntToTCP != null)
            {
                if (Thread_CntToTCP.IsAlive == true)
                {
                    Thread_CntToTCP.Abort();
                }
            }

            // If Shutdown or Disconnect throws, the socket is still closed and the flag cleared,
            // so a connection marked as open is always released here.
            if (TCPSoc.bConnected == true)
            {
                try
                {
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

        #endregion

        #region Timer -------------------------------------

        /// <summary>
        /// Sends one Modbus/TCP read and parses its reply into the form's buffers or DP. FC selects
        /// function 1 (coils into DOValue), 2 (discrete inputs into DIValue), 3 (holding registers
        /// into DP) or 4 (input registers into AIValue); RefNum is the start address and Count the
        /// quantity. A reply is used only if its unit id, function code and byte count match, and a
        /// thrown send or receive adds to ReadERIndex. Any other FC sends nothing.
        /// </summary>
        private void SendModbusReqCMD(byte FC, byte RefNum, byte Count)
        {
            byte ReqDataCount = 0;
            byte[] sendHeaderData = new byte[6];                // Modbus Request Header
            byte[] sendData = new byte[8];                      // Modbus Request Data
            int ValuePositionIndex = 0;

            // 清零
            TCPSoc.SendBufer = new byte[255];

            // The four cases build the same 12-byte request and differ only in FC and in how the
            // reply is parsed.
            switch (FC)
            {
                case 1:
                    FC = 1;                                     // Read Dout
                    ReqDataCount = 6;                           // The length of requset data 

                    // 设置Modbus/TCP Header, Length = Data + 2
                    sendHeaderData[0] = 0x00;
                    sendHeaderData[1] = 0x00;
                    sendHeaderData[2] = 0x00;
                    sendHeaderData[3] = 0x00;
                    sendHeaderData[4] = 0x00;
                    sendHeaderData[5] = ReqDataCount;

                    // 功能码+数据
                    sendData[0] = DP.NetID[0];
                    sendData[1] = FC;
                    // RefNum and Count are bytes, so their high bytes are always 0 and only start
                    // addresses and quantities from 0 to 255 can be requested.
                    sendData[2] = Convert.ToByte((RefNum >> 8) & 0xFF);
                    sendData[3] = Convert.ToByte(RefNum & 0xFF);
                    sendData[4] = Convert.ToByte((Count >> 8) & 0xFF);
                    sendData[5] = Convert.ToByte(Count & 0xFF);

                    Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                    Array.Copy(sendData, 0, TCPSoc.SendBufer, 6, 6);

                    // 发送并检查
                    try
                    {
                        TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);

                        // 接收反馈
                        TCPSoc.ReceiveBufer = new byte[256];
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);

                        // For coil reads the byte count is Count / 8 rounded up; DOTotalCH = 3
                        // gives 1. Only the first data byte, byte 9, is kept.
                        if ((TCPSoc.ReceiveBufer[6] == DP.NetID[0]) &&
                            (TCPSoc.ReceiveBufer[7] == FC) &&           // modbus function code
                            (TCPSoc.ReceiveBufer[8] <= 2))
                        {
                            DOValue[0] = TCPSoc.ReceiveBufer[9];
                            ReadERIndex = 0;
                        }
                    }
                    catch
                    {
                        this.ReadERIndex++;
                    }
                    break;
                case 2:
                    FC = 2;                                     // Read DIN
                    ReqDataCount = 6;                           // The length of requset data 

                    // 设置Modbus/TCP Header, Length = Data + 2
                    sendHeaderData[0] = 0x00;
                    sendHeaderData[1] = 0x00;
                    sendHeaderData[2] = 0x00;
                    sendHeaderData[3] = 0x00;
                    sendHeaderData[4] = 0x00;
                    sendHeaderData[5] = ReqDataCount;

                    // 功能码+数据
                    sendData[0] = DP.NetID[0];
                    sendData[1] = FC;
                    sendData[2] = Convert.ToByte((RefNum >> 8) & 0xFF);
                    sendData[3] = Convert.ToByte(RefNum & 0xFF);
                    sendData[4] = Convert.ToByte((Count >> 8) & 0xFF);
                    sendData[5] = Convert.ToByte(Count & 0xFF);

                    Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                    Array.Copy(sendData, 0, TCPSoc.SendBufer, 6, 6);

                    // 发送并检查
                    try
                    {
                        TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);

                        // 接收反馈
                        TCPSoc.ReceiveBufer = new byte[256];
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);

                        // Two discrete inputs also fit in one byte, so the byte count is 1 and
                        // only byte 9 is stored.
                        if ((TCPSoc.ReceiveBufer[6] == DP.NetID[0]) &&
                            (TCPSoc.ReceiveBufer[7] == FC) &&           // modbus function code
                            (TCPSoc.ReceiveBufer[8] <= 2))              // Byte Count 
                        {
                            DIValue[0] = TCPSoc.ReceiveBufer[9];
                            ReadERIndex = 0;
                        }
                    }
                    catch
                    {
                        this.ReadERIndex++;
                    }
                    break;
                case 3:
                    FC = 3;                                     // Read AI Type, Channel status and get new data
                    ReqDataCount = 6;                           // The length of requset data 

                    // 设置Modbus/TCP Header, Length = Data + 2
                    sendHeaderData[0] = 0x00;
                    sendHeaderData[1] = 0x00;
                    sendHeaderData[2] = 0x00;
                    sendHeaderData[3] = 0x00;
                    sendHeaderData[4] = 0x00;
                    sendHeaderData[5] = ReqDataCount;

                    // 功能码+数据
                    sendData[0] = DP.NetID[0];
                    sendData[1] = FC;
                    sendData[2] = Convert.ToByte((RefNum >> 8) & 0xFF);
                    sendData[3] = Convert.ToByte(RefNum & 0xFF);
                    sendData[4] = Convert.ToByte((Count >> 8) & 0xFF);
                    sendData[5] = Convert.ToByte(Count & 0xFF);

                    Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                    Array.Copy(sendData, 0, TCPSoc.SendBufer, 6, 6);

                    // 发送并检查
                    try
                    {
                        TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);

                        // 接收反馈
                        TCPSoc.ReceiveBufer = new byte[256];
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        // Reading 28 registers from 50 returns 56 bytes, with register 50 + k in
                        // bytes 9 + 2k (high) and 10 + 2k (low). Any other count leaves DP
                        // unchanged and bFirstReadPar false.
                        if ((TCPSoc.ReceiveBufer[6] == DP.NetID[0]) &&
                            (TCPSoc.ReceiveBufer[7] == FC) &&           // modbus function code
                            (TCPSoc.ReceiveBufer[8] == 56))              // Byte Count
                        {
                            // 5 channel enanble or disable
                            DP.AI_CH_Enable[0] = TCPSoc.ReceiveBufer[9];                          
                            // The two bytes of register 50 go to AI_CH_Enable.
                            DP.AI_CH_Enable[1] = TCPSoc.ReceiveBufer[10];
                            
                            // All channels type code
                            for (int i = 0; i < m_byAITotalCh; i++)
                            {
                                // Byte 12 + 2i is the low byte of register 51 + i, so channel i's
                                // type code is in register 51 + i. btnSetType_Click writes the
                                // same registers, starting at 0x33 = 51.
                                DP.AI_CH_TypeCode[i] = TCPSoc.ReceiveBufer[12+(i*2)];
                            }

                            // Operation Mode
                            DP.AI_MOD_FMT[0] = TCPSoc.ReceiveBufer[60];

                            // ADC_ADJ_FLT + (CH0, N/A)
                            DP.AI_ADC_FLT[0] = TCPSoc.ReceiveBufer[62];
                            
                            // AI_BRK_DET is the low byte of register 77 (byte 64). AI_MOD_FMT
                            // (byte 60, register 75) and AI_ADC_FLT (byte 62, register 76) come
                            // just before it; these are the three registers
                            // btnSetDeviceSetting_Click writes from 0x4B = 75.
                            DP.AI_BRK_DET[0] = TCPSoc.ReceiveBufer[64];

                            // Once true, value polling takes over and this read is not repeated,
                            // even after a reconnect.
                            bFirstReadPar = true;
                        }
                    }
                    catch
                    {
                        // A failure here leaves bFirstReadPar false, so the next tick repeats the
                        // parameter read; it counts toward ReadERIndex like the value reads.
                        this.bFirstReadPar = false;
                        this.ReadERIndex++;
                    }
                    break;
                case 4:
                    FC = 4;                                     // Read AI Value 
                    ReqDataCount = 6;                           // The length of requset data     
                   
                    // 设置Modbus/TCP Header, Length = Data + 2
                    sendHeaderData[0] = 0x00;
                    sendHeaderData[1] = 0x00;
                    sendHeaderData[2] = 0x00;
                    sendHeaderData[3] = 0x00;
                    sendHeaderData[4] = 0x00;
                    sendHeaderData[5] = ReqDataCount;

                    // 功能码+数据
                    sendData[0] = DP.NetID[0];
                    sendData[1] = FC;
                    sendData[2] = Convert.ToByte((RefNum >> 8) & 0xFF);
                    sendData[3] = Convert.ToByte(RefNum & 0xFF);
                    sendData[4] = Convert.ToByte((Count >> 8) & 0xFF);
                    sendData[5] = Convert.ToByte(Count & 0xFF);

                    Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                    Array.Copy(sendData, 0, TCPSoc.SendBufer, 6, 6);

                    // 发送并检查
                    try
                    {
                        TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);

                        // 接收反馈
                        TCPSoc.ReceiveBufer = new byte[256];
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        // Reading 17 input registers from 0 returns 34 bytes. Channel i's raw
                        // value is register i, in bytes 9 + 2i and 10 + 2i.
                        if ((TCPSoc.ReceiveBufer[6] == DP.NetID[0]) &&
                            (TCPSoc.ReceiveBufer[7] == FC) &&           // modbus function code
                            (TCPSoc.ReceiveBufer[8] == 34))              // Byte Count
                        {
                            // AI Value
                            for (int i = 0; i < m_byAITotalCh; i++)
                            {
                                AIValue[i, 0] = TCPSoc.ReceiveBufer[9 + ValuePositionIndex];
                                AIValue[i, 1] = TCPSoc.ReceiveBufer[10 + ValuePositionIndex];
                                ValuePositionIndex += 2;
                            }
                            // Operation Mode
                            AI_Select_Type = TCPSoc.ReceiveBufer[42];
                            
                            // AI_Select_Type above is byte 42, the low byte of register 16, the
                            // last of the 17. A matching reply clears the error count.
                            ReadERIndex = 0;
                        }
                    }
                    catch
                    {
                        this.ReadERIndex++;
                    }
                    break;
            }

            // After 21 thrown exchanges with no matching value reply in between (seven ticks if
            // all three value reads fail), bConnected is cleared. timerReqCmd_Tick then stops
            // sending, and ConnectToTCP calls TCP_connection again.
            if (ReadERIndex > 20)
            {
                TCPSoc.bConnected = false;
                ReadERIndex = 0;
            }
        }

        /// <summary>
        /// Runs on the UI thread, so every exchange blocks the window until Receive returns. Before
        /// the parameter block is read, the interval is the Timer default of 100 ms unless
        /// numPollInterval was changed; the first branch sets it to 1000 ms.
        /// </summary>
        private void timerReqCmd_Tick(object sender, System.EventArgs e)
        {
            byte i = 0;
            if (this.TCPSoc.bConnected == true)
            {
                // 2014/8/24 Reduce reading time
                if (this.bFirstReadPar == false)
                {
                    // Modbus function code, Start Reference, Read data count
                    this.SendModbusReqCMD(3, 50, 28);
                    this.timerReqCmd.Interval = 1000;
                    
                    for (i = 0; i < m_byAITotalCh; i++)
                    {
                        // The DP type codes are copied into both caches even when the read above
                        // failed or did not match; in that case DP still holds its earlier values.
                        // The Type column and the filter box are refreshed from the same values.
                        m_byAIChTypeCode[i] = DP.AI_CH_TypeCode[i];
                        szAIType[i] = m_TypeCodeStringTable[DP.AI_CH_TypeCode[i]];
                    }
                    this.UpdateDataListView(MainForm.IDX_COLUMN_TYPE, this.szAIType);

                    // filter rejection
                    this.RefreshFilterRejection(DP.AI_ADC_FLT[0]);

                }
                else
                {
                    // Modbus function code, Start Reference, Read data count
                    this.SendModbusReqCMD(4, 0, 17);
                    // Value polling reads AI input registers first, then DI, then DO, each as a
                    // separate blocking request and reply.
                    this.SendModbusReqCMD(2, 0, DITotalCH);
                    this.SendModbusReqCMD(1, 0, DOTotalCH);
                }
            }
        }
        /// <summary>
        /// numPollInterval ranges from 100 to 5000 ms. A change sets timerReqCmd's interval
        /// directly, which also replaces the 1000 ms set after the parameter read.
        /// </summary>
        private void numPollInterval_ValueChanged(object sender, System.EventArgs e)
        {
            this.timerReqCmd.Interval = Convert.ToInt32(this.numPollInterval.Value);
        }
        /// <summary>
        /// Builds a title such as "Selected Channel (1, 3)". Each channel is followed by ", ", and
        /// the last two characters are cut before ")" is added. For {2} the steps give " (2, ",
        /// then " (2", then " (2)".
        /// </summary>
        public void RefreshChSelectString(int[] i_iSelCh)
        {
            string str1 = "Selected Channel";
            string str2 = " (";

            for (int i = 0; i < i_iSelCh.Length; i++)
            {
                str2 = str2 + i_iSelCh[i].ToString() + ", ";
            }
            str2 = str2.Substring(0, str2.Length - 2);
            str2 += ")";

            this.gbxSelCh.Text = str1 + str2;
        }
        /// <summary>
        /// Parses the channel text with Convert.ToByte into SelectedAOCH and titles the AO group;
        /// "1" gives "Selected Channel (1)".
        /// </summary>
        public void RefreshAOChSelectString(string i_iSelCh)
        {
            string str1 = "Selected Channel";
            SelectedAOCH = Convert.ToByte(i_iSelCh);
            string str2 = " (";

            str2 += i_iSelCh;

            str2 += ")";

            this.gbxSelAOCh.Text = str1 + str2;
        }

        /// <summary>
        /// Finds the combo position of a type code. Array.BinarySearch gives a correct position
        /// only if m_AISupportTypeCode is in ascending order. A negative result, meaning the code
        /// is not offered, leaves the current selection as it is.
        /// </summary>
        public void RefreshType(byte byTypeCode)
        {
            int idx;
            idx = Array.BinarySearch(this.m_AISupportTypeCode, byTypeCode);
            if (idx >= 0)
            {
                cbxAITypeCode.SelectedIndex = idx;
            }
        }

        /// <summary>
        /// Also fires when a selection is cleared; then no row is selected and nothing changes.
        /// Otherwise the first selected row becomes SelectedCH, retitles the group and selects that
        /// channel's cached type. With one selected row, SelectedIndices[0] equals i.
        /// </summary>
        private void lvChOverview_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int[] iSelCh = new int[1];

            for (Byte i = 0; i < lvChOverview.Items.Count; i++)
            {
                if (lvChOverview.Items[i].Selected == true)
                {
                    SelectedCH = i;
                    iSelCh[0] = i;
                    RefreshChSelectString(iSelCh);

                    this.RefreshType(this.m_byAIChTypeCode[lvChOverview.SelectedIndices[0]]);

                    break;
                }
            }
        }
        /// <summary>
        /// When called off the UI thread, it re-invokes itself through Control.Invoke and waits for
        /// it to finish. A null array is ignored, and rows beyond strVal or beyond the list are
        /// left alone. A cell is written only when its text differs, so unchanged cells are not
        /// rewritten every 500 ms.
        /// </summary>
        private void DataListView_ThreadUpdate(int idxColumn, string[] strVal)
        {
            int i;

            if (lvChOverview.InvokeRequired)
            {
                this.lvChOverview.Invoke(new DataListViewCallback(this.DataListView_ThreadUpdate), new object[] { idxColumn, strVal });
                return;
            }

            if (strVal == null)
            {
                return;
            }

            for (i = 0; i < strVal.Length; i++)
            {
                if (i >= lvChOverview.Items.Count)
                {
                    break;
                }
                if (lvChOverview.Items[i].SubItems[idxColumn].Text != strVal[i])
                {
                    lvChOverview.Items[i].SubItems[idxColumn].Text = strVal[i];
                }
            }
        }
        #endregion

        private void timerRefreshCJCValue_Tick(object sender, System.EventArgs e)
        {
        }

        private bool IschbxSetAIAll
        {
            get { return this.chbxSetAIAll.Checked; }
        }
        private bool IsShowHex
        {
            get { return this.chbxShowHex.Checked; }
        }
        /// <summary>
        /// True when bit bitNumber of b is set: GetBit(0x05, 2) is true and GetBit(0x05, 1) is
        /// false.
        /// </summary>
        static bool GetBit(byte b, int bitNumber)
        {
            return (b & (1 << bitNumber)) != 0;
        }

        /// <summary>
        /// Converts AIValue into the Type, Value and Ch Status columns on each refresh tick, as hex
        /// or as engineering units depending on chbxShowHex. The status is "SE" or "DF" according
        /// to AI_Select_Type. While disconnected, Value and Status show "*****". It reads only
        /// buffers the poll has filled and never touches the socket.
        /// </summary>
        private void RefreshAIValue()
        {
            #region Refresh AI Value

            string[] chVal = new string[m_byAITotalCh];
            string[] chStatus = new string[m_byAITotalCh];
            uint[] nHexVal = new uint[m_byAITotalCh];
            float[] fEngVal = new float[m_byAITotalCh];

            byte[] tmpByteCh = new byte[2];
            string[] strChTypeCode = new string[m_byAITotalCh];

            byte byTypeCode;
            
            if (IsShowHex == true)
            {
                for (int i = 0; i < m_byAITotalCh; i++)
                {
                    if (TCPSoc.bConnected == true)
                    {
                        if (AI_Select_Type == 1)
                        {
                            chStatus[i] = "SE";
                            strChTypeCode[i] = szAIType[i];
                        }
                        else if (i <= 7)
                        {
                            chStatus[i] = "DF";
                            strChTypeCode[i] = szAIType[i];
                        }
                        else
                        {
                            chStatus[i] = "N/A";
                            strChTypeCode[i] = "N/A";
                        }
                    }
                    else
                    {
                        chStatus[i] = "*****";
                    }

                    // Hex view joins the raw bytes high byte first: 0x12 and 0x34 give 0x1234 and
                    // the text "0x1234". The {0:X} format drops leading zeros, so 0x0034 shows as
                    // "0x34".
                    nHexVal[i] = Convert.ToUInt32(AIValue[i, 0] << 8) + AIValue[i, 1];

                    // 2013/12/27
                    if (TCPSoc.bConnected == true)
                    {
                        if (AI_Select_Type == 1)
                        {
                            chVal[i] = "0x" + string.Format("{0:X}", nHexVal[i]);
                        }
                        else if (i <= 7)
                        {
                            chVal[i] = "0x" + string.Format("{0:X}", nHexVal[i]);
                        }
                        else
                        {
                            chVal[i] = "N/A";
                        }
                    }
                    else
                    {
                        chVal[i] = "*****";
                    }
 
                }
                this.UpdateDataListView(MainForm.IDX_COLUMN_TYPE, strChTypeCode);
                this.UpdateDataListView(MainForm.IDX_COLUMN_VALUE, chVal);
                this.UpdateDataListView(MainForm.IDX_COLUMN_CH_STATUS, chStatus);
            }
            else
            {
                for (int i = 0; i < m_byAITotalCh; i++)
                {
                    if (TCPSoc.bConnected == true)
                    {
                        if (AI_Select_Type == 1)
                        {
                            chStatus[i] = "SE";
                            strChTypeCode[i] = szAIType[i];
                        }
                        else if (i <= 7)
                        {
                            chStatus[i] = "DF";
                            strChTypeCode[i] = szAIType[i];
                        }
                        else
                        {
                            chStatus[i] = "N/A";
                            strChTypeCode[i] = "N/A";
                        }
                    }
                    else
                    {
                        chStatus[i] = "*****";
                    }

                    // tmpByteCh holds the bytes low byte first, for PubFun.BAToInt16 and for the
                    // unsigned formula below.
                    tmpByteCh[0] = AIValue[i, 1];
                    tmpByteCh[1] = AIValue[i, 0];
                    byTypeCode = DP.AI_CH_TypeCode[i];

                    // For DIFF_mVOLT150mV and DIFF_NA the raw word is read as unsigned: raw 1000
                    // gives 100.0 times the type's ADC_ENG_FORMAT_COEF, plus 4 for the 150 mV
                    // type. Other types go through PubFun.BAToInt16. ADC_ENG_FORMAT_COEF needs an
                    // entry at every type code the device reports.
                    if ((byTypeCode == (byte)TypeCode.DIFF_mVOLT150mV) ||
                        (byTypeCode == (byte)TypeCode.DIFF_NA))
                    {
                        if (byTypeCode == (byte)TypeCode.DIFF_mVOLT150mV)
                        {
                            fEngVal[i] = ((((tmpByteCh[1] << 8) + tmpByteCh[0]) / 10.0F)
                                        * (float)this.PubFun.ADC_ENG_FORMAT_COEF[byTypeCode]) + 4F;
                        }
                        else
                        {
                            fEngVal[i] = (((tmpByteCh[1] << 8) + tmpByteCh[0]) / 10.0F)
                                        * (float)this.PubFun.ADC_ENG_FORMAT_COEF[byTypeCode];
                        }
                    }
                    else
                    {
                        fEngVal[i] = (float)Convert.ToDecimal(PubFun.BAToInt16(tmpByteCh, 0) / 10.0F)
                                    * (float)this.PubFun.ADC_ENG_FORMAT_COEF[byTypeCode];
                    }

                    // 2013/12/27
                    if (TCPSoc.bConnected == true)
                    {
                        if (AI_Select_Type == 1)
                        {
                            // Four decimals, so 12.5 shows as "12.5000".
                            chVal[i] = fEngVal[i].ToString("0.0000");
                        }
                        else if (i <= 7)
                        {
                            chVal[i] = fEngVal[i].ToString("0.0000");
                        }
                        else
                        {
                            chVal[i] = "N/A";
                        }
                    }
                    else
                    {
                        chVal[i] = "*****";
                    }
                }
                this.UpdateDataListView(MainForm.IDX_COLUMN_TYPE, strChTypeCode);
                this.UpdateDataListView(MainForm.IDX_COLUMN_VALUE, chVal);
                this.UpdateDataListView(MainForm.IDX_COLUMN_CH_STATUS, chStatus);
            }

            this.AdjustListViewColumns();

            #endregion
        }
        /// <summary>
        /// Lights channel i green when bit i of DIValue[0] is set and black when it is clear.
        /// </summary>
        private void RefreshDIValue()
        {
            for (int i = 0; i < DITotalCH; i++)
            {
                if (i < 8)
                {
                    // 2010/5/26 Modfify to compatible with WF's DI
                    if (((DIValue[0] >> i) & 0x01) != 1)
                    {
                        DI[i].Image = this.DI_ImgLEDList.Images[(int)ImgList.LED_Black];
                    }
                    else
                    {
                        DI[i].Image = this.DI_ImgLEDList.Images[(int)ImgList.LED_Green];
                    }
                }
            }
        }
        /// <summary>
        /// Same scheme for outputs, with red for a set coil. DOPB_Click decides its toggle from the
        /// same DOValue bits this shows.
        /// </summary>
        private void RefreshDOValue()
        {
            for (int i = 0; i < DOTotalCH; i++)
            {
                if (i < 8)
                {
                    // 2010/5/26 Modfify to compatible with WF's DO
                    if (((DOValue[0] >> i) & 0x01) != 1)
                    {
                        DO[i].Image = this.DO_ImgLEDList.Images[(int)ImgList.LED_Black];
                    }
                    else
                    {
                        DO[i].Image = this.DO_ImgLEDList.Images[(int)ImgList.LED_Red];
                    }
                }
            }
        }
        /// <summary>
        /// Reads only what the poll stored, so the display can lag the poll by up to one 500 ms
        /// tick.
        /// </summary>
        private void timerRefreshDataValue_Tick(object sender, System.EventArgs e)
        {
            RefreshAIValue();
            RefreshDIValue();
            RefreshDOValue();
        }

        /// <summary>
        /// Selects the filter entry the device reported. An index past the end of the list, such as
        /// 2 with two entries, sets the selection to -1, and btnSetDeviceSetting_Click then refuses
        /// to send.
        /// </summary>
        public void RefreshFilterRejection(int i_iIdx)
        {
            if (i_iIdx > (cbxFilterRejection.Items.Count - 1))
            {
                cbxFilterRejection.SelectedIndex = -1;
                return;
            }
            cbxFilterRejection.SelectedIndex = i_iIdx;
        }

        /// <summary>
        /// 网络配置界面
        /// </summary>
        private void btnConfig_Click(object sender, System.EventArgs e)
        {
            // Polling and display refresh pause while the modal network dialog works with the same
            // DP and TCPSoc. Both restart when the dialog closes.
            this.timerReqCmd.Stop();
            this.timerReqCmd.Enabled = false;
            this.timerRefreshDataValue.Enabled = false;

            TCPSoc.DirectConfig = false;
            Diagnostic_NetworkConfig = new NetworkConfig(_ipAddress, DP, TCPSoc);

            // 2015/01/01 Modified
            Diagnostic_NetworkConfig.Text = "WF-2026 NetworkConfig (" + _ipAddress + ")";

            Diagnostic_NetworkConfig.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            Diagnostic_NetworkConfig.Dispose();

            this.timerReqCmd.Start();
            this.timerReqCmd.Enabled = true;
            this.timerRefreshDataValue.Enabled = true;
        }

        /// <summary>
        /// Checks the connection once a second. An exception from TCP_connection ends the loop, and
        /// this thread makes no further attempts. BeginCriticalRegion and EndCriticalRegion tell
        /// the host that a failure inside could affect other code in the application domain.
        /// </summary>
        private void ConnectToTCP()
        {
            System.Threading.Thread.BeginCriticalRegion();
            while (true)
            {
                try
                {
                    if (TCPSoc.bConnected == false)
                    {
                        TCPSoc.TCP_connection(_ipAddress);
                    }
                }
                catch (Exception)
                {
                    break;
                }
                System.Threading.Thread.Sleep(1000);
            }
            System.Threading.Thread.EndCriticalRegion();
        }
        private delegate void UICallBack(string myStr, Control ctl);
        /// <summary>
        /// Sets a control's text from any thread. When InvokeRequired is true, it re-invokes itself
        /// on the UI thread through a blocking Invoke.
        /// </summary>
        private void ThreadUI(string Str, Control ctl)
        {
            if (this.InvokeRequired == true)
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
        /// Writes the selected AI type with Modbus function 16 (0x10), either to register 0x33 +
        /// SelectedCH or, with Set All checked, the same code to all five registers from 0x33 to
        /// 0x37. The local caches change only after a reply whose unit id and function code match.
        /// A confirm write follows any request that was sent.
        /// </summary>
        private void btnSetType_Click(object sender, System.EventArgs e)
        {
            byte ReqDataCount = 0;

            byte[] sendReqData = new byte[255];
            byte[] sendHeaderData = new byte[8];           // Modbus respond Header

            ushort status = 0;

            // 暂停轮询定时器
            this.timerReqCmd.Stop();
            this.timerReqCmd.Enabled = false;

            // 清零
            Array.Clear(sendReqData, 0, 255);

            if (this.IschbxSetAIAll == false)
            {
                // Single-channel PDU: unit id, 0x10, start address (2 bytes), register count 1,
                // byte count 2, then value high 0 and low type code, 9 bytes in all. Channel 2,
                // for example, starts at 0x35.
                ReqDataCount = 9;

                // Modbus函数代码，开始地址，写入数据长度，写入组长度
                sendReqData[0] = DP.NetID[0];
                sendReqData[1] = 0x10;
                
                // Modbus开始地址 2013/06/16
                sendReqData[2] = 0x00;
                
                // 2013/06/16
                sendReqData[3] = (byte)(0x33 + SelectedCH);
                
                sendReqData[4] = 0x00;
                sendReqData[5] = 0x01;
                sendReqData[6] = 0x02;
                
                sendReqData[7] = 0x00;
                // Indexing by SelectedIndex needs a selection; SetComboBox makes one whenever the
                // list is not empty.
                sendReqData[8] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];

                // These checks run only for single-channel writes. In single-ended mode
                // (AI_Select_Type 1) the four listed codes are refused; otherwise channels above 7
                // are refused. Each refusal restarts the timer before returning, because the
                // handler stopped it.
                if (this.AI_Select_Type == 1)
                {
                    if (m_AISupportTypeCode[cbxAITypeCode.SelectedIndex] == (byte)TypeCode.DIFF_OHM4K ||
                        m_AISupportTypeCode[cbxAITypeCode.SelectedIndex] == (byte)TypeCode.DIFF_mVOLT150mV ||
                        m_AISupportTypeCode[cbxAITypeCode.SelectedIndex] == (byte)TypeCode.DIFF_OHM300 ||
                        m_AISupportTypeCode[cbxAITypeCode.SelectedIndex] == (byte)TypeCode.DIFF_NA)
                    {
                        PutMeesageToLog("In Single-Ended mode, it doesn't support the current measurement!");
                        this.timerReqCmd.Start();
                        this.timerReqCmd.Enabled = true;
                        return;
                    }
                }
                else
                {
                    if (this.SelectedCH > 7)
                    {
                        PutMeesageToLog("In Differential mode, this channel doesn't support !");
                        this.timerReqCmd.Start();
                        this.timerReqCmd.Enabled = true;
                        return;
                    }
                }
            }
            else
            {
                // Header for Set All: the five type registers, 10 bytes, 17 bytes in the frame.
                ReqDataCount = 17;

                // Modbus函数代码，开始地址，写入数据长度，写入组长度
                sendReqData[0] = DP.NetID[0];
                sendReqData[1] = 0x10;
                
                // Modbus 开始地址 2013/06/16
                sendReqData[2] = 0x00;
                sendReqData[3] = 0x33;
                
                sendReqData[4] = 0x00;
                sendReqData[5] = 0x05;

                sendReqData[6] = 0x0A;

                // For Set All, register k gets 0x00 at byte 7 + 2k and the type code at byte 8 +
                // 2k.
                for (int i = 0; i < m_byAITotalCh; i++)
                {
                    sendReqData[7 + i * 2] = 0x00;
                    sendReqData[8 + i * 2] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                }
            }

            // 当连接断开时，不能再进行读取操作
            if (this.TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                // 设置Modbus/TCP Header, Length = Data + 2
                sendHeaderData[0] = 0x00;
                sendHeaderData[1] = 0x00;
                sendHeaderData[2] = 0x00;
                sendHeaderData[3] = 0x00;
                sendHeaderData[4] = 0x00;
                // The length byte is 9 or 17, so the whole frame is 15 or 23 bytes.
                sendHeaderData[5] = ReqDataCount;

                Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(sendReqData, 0, TCPSoc.SendBufer, 6, ReqDataCount);

                // 发送并检查
                try
                {
                    TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);
                    // status is 1 only when Send did not throw.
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
                    // 接收反馈
                    TCPSoc.ReceiveBufer = new byte[256];
                    try
                    {
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        // An error is logged when the unit id or the function code differs, as
                        // in an exception reply.
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || (TCPSoc.ReceiveBufer[7] != 0x10))
                        {
                            PutMeesageToLog("Configuration Error !");
                        }
                        else
                        {
                            // 反馈界面数据调整
                            // Single Channel changed
                            if (this.IschbxSetAIAll == false)
                            {
                                
                                // The three caches are kept in step. szAIType feeds the Type
                                // column, DP.AI_CH_TypeCode chooses the value conversion, and
                                // m_byAIChTypeCode drives RefreshType when a row is selected.
                                szAIType[SelectedCH] = m_TypeCodeStringTable[m_AISupportTypeCode[cbxAITypeCode.SelectedIndex]];
                                DP.AI_CH_TypeCode[SelectedCH] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                                m_byAIChTypeCode[SelectedCH] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                            }
                            else        // All channels changed
                            {
                                for (int i = 0; i < m_byAITotalCh; i++)
                                {
                                    szAIType[i] = m_TypeCodeStringTable[m_AISupportTypeCode[cbxAITypeCode.SelectedIndex]];
                                    DP.AI_CH_TypeCode[i] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                                    m_byAIChTypeCode[i] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                                }
                            }    
                        }
                    }
                    catch
                    {
                        PutMeesageToLog("Configuration Error !");
                    }
                    // Sent after any request that went out, even when its reply mismatched or the
                    // receive threw.
                    SendConfirmCMD(0xFF, 0x504A);
                }                
            }

            this.timerReqCmd.Start();
            this.timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// 统一进行确认操作
        /// </summary>
        /// <param name="RefNum">地址</param>
        /// <param name="Value">设置值</param>
        private void SendConfirmCMD(byte RefNum, ushort Value)
        {
            // Writes one register with function 16. The address bytes are 0x00 then RefNum, since
            // RefNum is a byte, and Value goes high byte first, so 0x504A is sent as 0x50, 0x4A.
            // It does not touch timerReqCmd, so callers that stopped it keep it stopped through
            // this exchange. Failures are only logged.
            byte ReqDataCount = 0;
            byte[] sendReqData = new byte[255];
            byte[] sendHeaderData = new byte[8];           // Modbus respond Header

            ushort status = 0;

            // 清零
            Array.Clear(sendReqData, 0, 255);
            ReqDataCount = 9;
            
            // Modbus函数代码，开始地址，写入数据长度，写入组长度
            sendReqData[0] = DP.NetID[0];
            sendReqData[1] = 0x10;
            sendReqData[2] = Convert.ToByte((RefNum >> 8) & 0xFF);
            sendReqData[3] = Convert.ToByte(RefNum & 0xFF);
            sendReqData[4] = 0x00;
            sendReqData[5] = 0x01;
            sendReqData[6] = 0x02;
            sendReqData[7] = Convert.ToByte((Value >> 8) & 0xFF);
            sendReqData[8] = Convert.ToByte(Value & 0xFF);

            // 当连接断开时，不能再进行读取操作
            if (this.TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                // 设置Modbus/TCP Header, Length = Data + 2
                sendHeaderData[0] = 0x00;
                sendHeaderData[1] = 0x00;
                sendHeaderData[2] = 0x00;
                sendHeaderData[3] = 0x00;
                sendHeaderData[4] = 0x00;
                sendHeaderData[5] = ReqDataCount;

                Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(sendReqData, 0, TCPSoc.SendBufer, 6, ReqDataCount);

                // 发送并检查
                try
                {
                    TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);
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
                    // 接收反馈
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
        }

        /// <summary>
        /// Writes by_CJCEnable as the low byte of register 0x3E in a function-16 frame, then sends
        /// the confirm write. The poll timer is paused around both exchanges.
        /// </summary>
        private void SetCJCEnable(byte by_CJCEnable)
        {
            byte ReqDataCount = 0;

            byte[] sendReqData = new byte[255];
            byte[] sendHeaderData = new byte[8];           // Modbus respond Header

            ushort status = 0;

            // 暂停轮询定时器
            this.timerReqCmd.Stop();
            this.timerReqCmd.Enabled = false;

            // 清零
            Array.Clear(sendReqData, 0, 255);

            ReqDataCount = 9;

            // Modbus函数代码，开始地址，写入数据长度，写入组长度
            sendReqData[0] = DP.NetID[0];
            sendReqData[1] = 0x10;

            // 2013/06/16 Modbus地址(开始地址)
            sendReqData[2] = 0x00;
            sendReqData[3] = 0x3E;

            sendReqData[4] = 0x00;
            sendReqData[5] = 0x01;
            sendReqData[6] = 0x02;
            sendReqData[7] = 0x00;
            sendReqData[8] = by_CJCEnable;

            // 当连接断开时，不能再进行读取操作
            if (this.TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                // 设置Modbus/TCP Header, Length = Data + 2
                sendHeaderData[0] = 0x00;
                sendHeaderData[1] = 0x00;
                sendHeaderData[2] = 0x00;
                sendHeaderData[3] = 0x00;
                sendHeaderData[4] = 0x00;
                sendHeaderData[5] = ReqDataCount;

                Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(sendReqData, 0, TCPSoc.SendBufer, 6, ReqDataCount);

                // 发送并检查
                try
                {
                    TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);
                    status = 1;
                }
                catch
                {
                    status = 0;
                }

                if (status == 0)
                {
                    PutMeesageToLog("Set CJC enable failure !");
                }
                else
                {
                    // 接收反馈
                    TCPSoc.ReceiveBufer = new byte[256];
                    try
                    {
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || (TCPSoc.ReceiveBufer[7] != 0x10))
                        {
                            PutMeesageToLog("Set CJC enable failure !");
                        }
                    }
                    catch
                    {
                        PutMeesageToLog("Set CJC enable failure !");
                    }
                    SendConfirmCMD(0xFF, 0x504A);
                }
            }

            this.timerReqCmd.Start();
            this.timerReqCmd.Enabled = true;
        }
        /// <summary>
        /// Writes the low 16 bits of the offset to register 0x3F, high byte first. Negative values
        /// go out in two's complement: -5 &gt;&gt; 8 is -1, so -5 is sent as 0xFF 0xFB.
        /// </summary>
        private void SetCJCOffset(int SetCJCOffset)
        {
            byte ReqDataCount = 0;

            byte[] sendReqData = new byte[255];
            byte[] sendHeaderData = new byte[8];           // Modbus respond Header

            ushort status = 0;

            // 暂停轮询定时器
            this.timerReqCmd.Stop();
            this.timerReqCmd.Enabled = false;

            // 清零
            Array.Clear(sendReqData, 0, 255);

            ReqDataCount = 9;

            sendReqData[0] = DP.NetID[0];
            sendReqData[1] = 0x10;
            sendReqData[2] = 0x00;
            sendReqData[3] = 0x3F;
            sendReqData[4] = 0x00;
            sendReqData[5] = 0x01;
            sendReqData[6] = 0x02;
            sendReqData[7] = Convert.ToByte((SetCJCOffset >> 8) & 0xFF);
            sendReqData[8] = Convert.ToByte(SetCJCOffset & 0xFF);

            // 当连接断开时，不能再进行读取操作
            if (this.TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                // 设置Modbus/TCP Header, Length = Data + 2
                sendHeaderData[0] = 0x00;
                sendHeaderData[1] = 0x00;
                sendHeaderData[2] = 0x00;
                sendHeaderData[3] = 0x00;
                sendHeaderData[4] = 0x00;
                sendHeaderData[5] = ReqDataCount;

                Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(sendReqData, 0, TCPSoc.SendBufer, 6, ReqDataCount);

                // 发送并检查
                try
                {
                    TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);
                    status = 1;
                }
                catch
                {
                    status = 0;
                }

                if (status == 0)
                {
                    PutMeesageToLog("Set CJC offset failure !");
                }
                else
                {
                    // 接收反馈
                    TCPSoc.ReceiveBufer = new byte[256];
                    try
                    {
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || (TCPSoc.ReceiveBufer[7] != 0x10))
                        {
                            PutMeesageToLog("Set CJC offset failure !");
                        }
                    }
                    catch
                    {
                        PutMeesageToLog("Set CJC offset failure !");
                    }
                    SendConfirmCMD(0xFF, 0x504A);
                }
            }

            this.timerReqCmd.Start();
            this.timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// Two separate writes, enable first and then offset, each with its own confirm.
        /// Convert.ToByte maps true to 1 and false to 0.
        /// </summary>
        private void CJCSetting(bool bCJCEnable, int iCJCOffset)
        {
            this.SetCJCEnable(Convert.ToByte(bCJCEnable));
            this.SetCJCOffset(iCJCOffset);
        }

        /// <summary>
        /// Writes registers 0x4B to 0x4D (75 to 77) in one function-16 request: register 75 gets 0,
        /// register 76 the filter index, and register 77 gets 0. On a matching reply, DP.AI_MOD_FMT
        /// and DP.AI_ADC_FLT take those values, the same low bytes the parameter read finds at
        /// bytes 60 and 62.
        /// </summary>
        private void btnSetDeviceSetting_Click(object sender, System.EventArgs e)
        {
            byte ReqDataCount = 0;

            byte[] sendReqData = new byte[255];
            byte[] sendHeaderData = new byte[8];           // Modbus respond Header

            ushort status = 0; 

            // No filter is selected when the device reported one beyond the list.
            if (this.cbxFilterRejection.SelectedIndex < 0)
            {
                PutMeesageToLog("Device Setting Error !");
                return;
            }

            // 暂停轮询定时器
            this.timerReqCmd.Stop();
            this.timerReqCmd.Enabled = false;

            // 清零
            Array.Clear(sendReqData, 0, 255);

            // Seven fixed bytes plus six data bytes make 13, so the frame is 19 bytes.
            ReqDataCount = 13;

            // Modbus函数代码，开始地址，写入数据长度，写入组长度
            sendReqData[0] = DP.NetID[0];
            sendReqData[1] = 0x10;
            
            // 两字节地址
            sendReqData[2] = 0x00;    
            sendReqData[3] = 0x4B;
            
            sendReqData[4] = 0x00;
            sendReqData[5] = 0x03;
            sendReqData[6] = 0x06;
            
            sendReqData[7] = 0x00;
            sendReqData[8] = 0x00;
            sendReqData[9] = 0x00;
            // Low byte of register 76; "50Hz" at index 1 sends 1.
            sendReqData[10] = System.Convert.ToByte(this.cbxFilterRejection.SelectedIndex);
            sendReqData[11] = 0x00;
            sendReqData[12] = 0x00;
            
            // 当连接断开时，不能再进行读取操作
            if (this.TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                // 设置Modbus/TCP Header, Length = Data + 2
                sendHeaderData[0] = 0x00;
                sendHeaderData[1] = 0x00;
                sendHeaderData[2] = 0x00;
                sendHeaderData[3] = 0x00;
                sendHeaderData[4] = 0x00;
                sendHeaderData[5] = ReqDataCount;

                Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(sendReqData, 0, TCPSoc.SendBufer, 6, ReqDataCount);

                // 发送并检查
                try
                {
                    TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);
                    status = 1;
                }
                catch
                {
                    status = 0;
                }

                if (status == 0)
                {
                    PutMeesageToLog("Device Setting Error !");
                }
                else
                {
                    // 接收反馈
                    TCPSoc.ReceiveBufer = new byte[256];
                    try
                    {
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || (TCPSoc.ReceiveBufer[7] != 0x10))
                        {
                            PutMeesageToLog("Device Setting Error !");
                        }
                        else
                        {
                            // 反馈界面数据调整
                            DP.AI_MOD_FMT[0] = 0x00;
                            DP.AI_ADC_FLT[0] = System.Convert.ToByte(cbxFilterRejection.SelectedIndex);
                        }
                        
                    }
                    catch
                    {
                        PutMeesageToLog("Device Setting Error !");
                    }
                    SendConfirmCMD(0xFF, 0x504A);
                }
            }

            this.timerReqCmd.Start();
            this.timerReqCmd.Enabled = true;
        } 


        /// <summary>
        /// Updates the title every 1000 ms from bConnected, which both the connect thread and the
        /// poll change.
        /// </summary>
        private void timerRefreshCNTStatus_Tick(object sender, System.EventArgs e)
        {
            if (TCPSoc.bConnected == true)
            {
                this.Text = "WF-2026 Diagnostic (" + this._ipAddress + ") - Connect";
            }
            else
            {
                this.Text = "WF-2026 Diagnostic (" + this._ipAddress + ") - Disconnect";
            }
        }

        /// <summary>
        /// Appends a timestamped line and selects it, so the list scrolls to the newest entry.
        /// Every caller in this form runs on the UI thread, where ListBox items must be changed.
        /// </summary>
        private void PutMeesageToLog(string i_szLog)
        {
            this.lbLog.Items.Add(DateTime.Now.ToString() + " : " + i_szLog);
            this.lbLog.SelectedIndex =this.lbLog.Items.Count - 1;
        }

        private void LogClr_Click(object sender, System.EventArgs e)
        {
            this.lbLog.Items.Clear();
        }
        /// <summary>
        /// Shows the raw value and lights the three LEDs by band. 0 gives all black; 1 to 40 gives
        /// green, yellow, red; 41 to 60 gives black, yellow, red; 61 to 80 gives red only; above 80
        /// gives all black. For example, 50 shows black, yellow, red.
        /// </summary>
        private void DisplayRSSI(byte RSSIval)
        {
            txtRSSI.Text = RSSIval.ToString();

            if (RSSIval == 0)
            {
                this.RSSI[0].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                this.RSSI[1].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                this.RSSI[2].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
            }
            else if ((RSSIval > 0) && (RSSIval <= 40))
            {
                this.RSSI[0].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Green];
                this.RSSI[1].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Yellow];
                this.RSSI[2].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];
            }
            else if ((RSSIval > 40) && (RSSIval <= 60))
            {
                this.RSSI[0].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                this.RSSI[1].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Yellow];
                this.RSSI[2].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];
            }
            else if ((RSSIval > 60) && (RSSIval <= 80))
            {
                this.RSSI[0].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                this.RSSI[1].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                this.RSSI[2].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];
            }
            else if ((RSSIval > 80))
            {
                this.RSSI[0].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                this.RSSI[1].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                this.RSSI[2].Image = this.RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
            }
         
        } 

        /// <summary>
        /// Reads one holding register, 0xF6, with function 3. The reply has its byte count at byte
        /// 8 and the register's high and low bytes at bytes 9 and 10; only the low byte is shown.
        /// </summary>
        private void btnGetRSSI_Click(object sender, System.EventArgs e)
        {
            byte ReqDataCount = 0;

            byte[] sendReqData = new byte[255];
            byte[] sendHeaderData = new byte[8];           // Modbus respond Header

            ushort status = 0;

            // 暂停轮询定时器
            this.timerReqCmd.Stop();
            this.timerReqCmd.Enabled = false;

            // 清零
            Array.Clear(sendReqData, 0, 255);

            ReqDataCount = 6;

            // Modbus function code, RSSI register
            sendReqData[0] = DP.NetID[0];
            sendReqData[1] = 0x03;
            sendReqData[2] = 0x00;
            sendReqData[3] = 0xF6;
            sendReqData[4] = 0x00;
            sendReqData[5] = 0x01;

            // 当连接断开时，不能再进行读取操作
            if (this.TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                // 设置Modbus/TCP Header, Length = Data + 2
                sendHeaderData[0] = 0x00;
                sendHeaderData[1] = 0x00;
                sendHeaderData[2] = 0x00;
                sendHeaderData[3] = 0x00;
                sendHeaderData[4] = 0x00;
                sendHeaderData[5] = ReqDataCount;

                Array.Copy(sendHeaderData, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(sendReqData, 0, TCPSoc.SendBufer, 6, ReqDataCount);

                // 发送并检查
                try
                {
                    TCPSoc.TcpSocket.Send(TCPSoc.SendBufer, 6 + ReqDataCount, SocketFlags.None);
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
                    // 接收反馈
                    TCPSoc.ReceiveBufer = new byte[256];

                    try
                    {
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || (TCPSoc.ReceiveBufer[7] != 0x03))
                        {
                            PutMeesageToLog("Get RSSI Error !");
                        }
                        else
                        {
                            // Display RSSI value
                            this.DisplayRSSI(TCPSoc.ReceiveBufer[10]);
                        }
                    }
                    catch
                    {
                        PutMeesageToLog("Get RSSI Error !");
                    }

                }
            }

            this.timerReqCmd.Start();
            this.timerReqCmd.Enabled = true;
        } 

        /// <summary>
        /// Adapts upAOCh0's range and step to the chosen AO type and swaps the slew list between
        /// current and voltage rates; upAOCh1 keeps its range. The cases match only when
        /// MainForm.AOIndex numbers the types in the order Load filled the box.
        /// </summary>
        private void cbxAOTypeCode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.UIInitial == false) return;

            switch (cbxAOTypeCode.SelectedIndex)
            {
                case (int)MainForm.AOIndex.iIdx_mA_0_20:
                    // The decimal arrays are (lo, mid, hi, flags), with the scale in bits 16 to 23
                    // of flags and the sign in bit 31. 65536 means scale 1, so {2,0,0,65536} is
                    // 0.2; 131072 means scale 2, so {16,0,0,131072} is 0.16; -2147483648 sets the
                    // sign, so {10,0,0,-2147483648} is -10.
                    upAOCh0.Increment = new Decimal(new int[] { 2, 0, 0, 65536 });
                    upAOCh0.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
                    upAOCh0.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
                    AO_label0.Text = "mA";
                    break;
                case (int)MainForm.AOIndex.iIdx_mA_4_20:
                    upAOCh0.Increment = new Decimal(new int[] { 16, 0, 0, 131072 });
                    upAOCh0.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
                    upAOCh0.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
                    AO_label0.Text = "mA";
                    break;
                case (int)MainForm.AOIndex.iIdx_V_0_10:
                    upAOCh0.Increment = new Decimal(new int[] { 1, 0, 0, 65536 });
                    upAOCh0.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
                    upAOCh0.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
                    AO_label0.Text = "V";
                    break;
                case (int)MainForm.AOIndex.iIdx_V_N10_P10:
                    upAOCh0.Increment = new Decimal(new int[] { 2, 0, 0, 65536 });
                    upAOCh0.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
                    upAOCh0.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
                    AO_label0.Text = "V";
                    break;
                case (int)MainForm.AOIndex.iIdx_V_0_5:
                    // Step of 0.05 for the 0 to 5 V range.
                    upAOCh0.Increment = new Decimal(new int[] { 5, 0, 0, 131072 });
                    upAOCh0.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
                    upAOCh0.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
                    AO_label0.Text = "V";
                    break;
                case (int)MainForm.AOIndex.iIdx_V_N5_P5:
                    upAOCh0.Increment = new Decimal(new int[] { 1, 0, 0, 65536 });
                    upAOCh0.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
                    upAOCh0.Minimum = new decimal(new int[] { 5, 0, 0, -2147483648 });
                    AO_label0.Text = "V";
                    break;
            }

            #region Slew Rate
            if (cbxAOTypeCode.SelectedIndex == (int)MainForm.AOIndex.iIdx_mA_0_20 || 
                cbxAOTypeCode.SelectedIndex == (int)MainForm.AOIndex.iIdx_mA_4_20)
            {
                SetAOSlewRateComboBox(AOSlewRateI, AOSupportSlewRateI);
            }
            else
            {

                SetAOSlewRateComboBox(AOSlewRateV, AOSupportSlewRateV);
            }
            #endregion Slew Rate
        
        }

        private void upAOCh0_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressing either AO value box marks that channel as the AO selection;
            // RefreshAOChSelectString parses the channel text.
            RefreshAOChSelectString("0");
        }

        private void upAOCh1_MouseDown(object sender, MouseEventArgs e)
        {
            RefreshAOChSelectString("1");
        }
    }
}
