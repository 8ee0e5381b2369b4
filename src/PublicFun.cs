using System;

namespace WF2KUtility
{
    public class PublicFun
    {
        /// <summary>
        /// Engineering units of one count after the windows divide the raw value by 10, indexed by
        /// the AI type code: the range's full scale over 3276.7, so that 32767 counts give full
        /// scale. A channel without a range shows its raw counts.
        /// </summary>
        public double[] ADC_ENG_FORMAT_COEF = new double[]
        {
            150.0 / 3276.7,     // DIFF_mVOLT150mV
            500.0 / 3276.7,     // DIFF_mVOLT500mV
            5.0 / 3276.7,       // DIFF_VOLT5V
            10.0 / 3276.7,      // DIFF_VOLT10V
            20.0 / 3276.7,      // DIFF_mA0_20
            20.0 / 3276.7,      // DIFF_mA4_20
            300.0 / 3276.7,     // DIFF_OHM300
            10.0,               // DIFF_NA
            4000.0 / 3276.7     // DIFF_OHM4K
        };

        /// <summary>
        /// Reads a little-endian 16-bit value: the byte at offset is the low byte.
        /// </summary>
        public short BAToInt16(byte[] data, int offset)
        {
            return (short)(data[offset] | (data[offset + 1] << 8));
        }
    }
}
