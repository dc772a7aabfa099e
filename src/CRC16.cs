/*
 * Computes the Modbus CRC-16 (start 0xFFFF, reflected polynomial 0xA001) over all but the last two
 * bytes, writes it into them low byte first, and returns the same array; the arithmetic is the
 * same as PollingManager.AddCRC.
 */
namespace FENDARIA
{
    internal class CRC16
    {
        public static byte[] AddCRC(byte[] data)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < data.Length - 2; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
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
            // 将CRC校验结果追加到数据包后面
            data[data.Length - 2] = (byte)(crc & 0xFF);
            data[data.Length - 1] = (byte)((crc >> 8) & 0xFF);
            return data;
        }
    }
}
