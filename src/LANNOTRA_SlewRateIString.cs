using System;

namespace WF2KUtility
{
    /// <summary>
    /// Slew rates of a current output: 0 is immediate, then 1 to 15 double from 0.125 mA/s.
    /// </summary>
    public class LANNOTRA_SlewRateIString
    {
        public string this[byte code]
        {
            get
            {
                if (code == 0)
                {
                    return "Immediate";
                }
                return (0.125 * Math.Pow(2, code - 1)).ToString() + " mA/s";
            }
        }
    }
}
