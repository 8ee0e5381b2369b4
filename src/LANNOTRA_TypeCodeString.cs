/*
 * Turns a raw type-code byte into the range label shown for a channel by casting it to TypeCode;
 * each AI and AO code has its own case, and any other byte is shown in hex.
 */
namespace WF2KUtility
{
    /// <summary>
    /// The name of the range that a type code selects.
    /// </summary>
    public class LANNOTRA_TypeCodeString
    {
        public string this[byte code]
        {
            get
            {
                // Casting a byte to this byte-based enum cannot fail, so a value such as 0x09
                // reaches default and reads "Unknown (0x09)".
                switch ((TypeCode)code)
                {
                    case TypeCode.DIFF_mVOLT150mV: return "+/-150 mV";
                    case TypeCode.DIFF_mVOLT500mV: return "+/-500 mV";
                    case TypeCode.DIFF_VOLT5V: return "+/-5 V";
                    case TypeCode.DIFF_VOLT10V: return "+/-10 V";
                    case TypeCode.DIFF_mA0_20: return "0 ~ 20 mA";
                    case TypeCode.DIFF_mA4_20: return "4 ~ 20 mA";
                    case TypeCode.DIFF_OHM300: return "0 ~ 300 Ohm";
                    // DIFF_NA has no range; PublicFun's coefficient for it makes the raw counts
                    // show.
                    case TypeCode.DIFF_NA: return "N/A";
                    case TypeCode.DIFF_OHM4K: return "0 ~ 4000 Ohm";
                    case TypeCode.mA_0_20: return "0 ~ 20 mA";
                    case TypeCode.mA_4_20: return "4 ~ 20 mA";
                    case TypeCode.V_0_10: return "0 ~ 10 V";
                    case TypeCode.V_N10_P10: return "+/-10 V";
                    case TypeCode.V_0_5: return "0 ~ 5 V";
                    case TypeCode.V_N5_P5: return "+/-5 V";
                    default: return "Unknown (0x" + code.ToString("X2") + ")";
                }
            }
        }
    }
}
