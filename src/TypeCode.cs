namespace WF2KUtility
{
    /// <summary>
    /// The range codes of the analog channels, as the module stores them in its type registers.
    /// The AI codes that the type list offers ascend in the list's order.
    /// </summary>
    public enum TypeCode : byte
    {
        // Analog input
        DIFF_mVOLT150mV = 0x00,
        DIFF_mVOLT500mV = 0x01,
        DIFF_VOLT5V = 0x02,
        DIFF_VOLT10V = 0x03,
        DIFF_mA0_20 = 0x04,
        DIFF_mA4_20 = 0x05,
        DIFF_OHM300 = 0x06,
        DIFF_NA = 0x07,
        DIFF_OHM4K = 0x08,

        // Analog output
        mA_0_20 = 0x30,
        mA_4_20 = 0x31,
        V_0_10 = 0x32,
        V_N10_P10 = 0x33,
        V_0_5 = 0x34,
        V_N5_P5 = 0x35
    }
}
