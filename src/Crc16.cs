/*
 * Computes the Modbus CRC-16 of a byte range bit by bit, without a table; ModbusSlave checks each
 * RTU request with it and appends it to each reply, low byte first.
 */
namespace WF2KUtility
{
    /// <summary>
    /// The CRC-16 of Modbus RTU frames (polynomial 0xA001, initial value 0xFFFF).
    /// </summary>
    public class Crc16
    {
        public ushort Start(byte[] buffer, int offset, int length)
        {
            ushort crc = 0xFFFF;

            // A length of 0 returns the initial 0xFFFF.
            for (int i = offset; i < offset + length; i++)
            {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 0x0001) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    }
                    else
                    {
                        crc = (ushort)(crc >> 1);
                    }
                }
            }
            return crc;
        }
    }
}
