namespace WF2KUtility
{
    /// <summary>
    /// The parameters of one module, shared by its diagnostic window and the dialogs it opens.
    /// Each setting is an array so that the windows can index it the same way as the module's
    /// registers.
    /// </summary>
    public class DevicePar
    {
        // Modbus station of the module; 1 is the default station.
        public byte[] NetID = new byte[] { 1 };
        public string ModuleName = "";
        // Communication timeout of the pair connection, in ms.
        public int[] CommTimeOut = new int[1];

        // I/O pair connection
        public byte[] PC_Enable = new byte[1];
        public int[] PC_ScanTime = new int[1];
        public byte[] PC_NetID = new byte[1];
        public byte[] PC_DO_BA = new byte[1];
        public byte[] PC_DI_BA = new byte[1];
        public byte[] PC_IOCount = new byte[1];
        public byte[] PC_IPaddr = new byte[4];

        // Analog input (WF-2026)
        public byte[] AI_CH_Enable = new byte[2];
        public byte[] AI_CH_TypeCode = new byte[5];
        public byte[] AI_MOD_FMT = new byte[1];
        public byte[] AI_ADC_FLT = new byte[1];
        public byte[] AI_BRK_DET = new byte[1];

        // Digital output power-on and safe values (WF-2042)
        public byte[] DO_PWROnValFlag = new byte[1];
        public byte[] DO_PWROnValue = new byte[2];
        public byte[] DO_SafeValFlag = new byte[1];
        public byte[] DO_SafeValue = new byte[2];
    }
}
