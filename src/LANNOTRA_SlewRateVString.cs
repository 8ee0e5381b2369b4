using System;

namespace WF2KUtility
{
    /// <summary>
    /// Slew rates of a voltage output: 0 is immediate, then 1 to 15 double from 0.0625 V/s.
    /// </summary>
    public class LANNOTRA_SlewRateVString
    {
        public string this[byte code]
        {
            get
            {
                if (code == 0)
                {
                    return "Immediate";
                }
                return (0.0625 * Math.Pow(2, code - 1)).ToString() + " V/s";
            }
        }
    }
}
