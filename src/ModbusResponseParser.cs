/*
 * Checks raw Modbus RTU replies and pulls out their payload. ComputeCRC is the standard Modbus
 * CRC-16, with start value 0xFFFF and reflected polynomial 0xA001. TryParseResponse uses it to
 * check frames for function 0x03 (read holding registers) and function 0x06 (write single
 * register). It returns false for any other function and for any frame of the wrong size or with a
 * bad CRC.
 */
using System;

namespace FENDARIA
{
    internal class ModbusResponseParser
    {
        public static ushort ComputeCRC(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int pos = 0; pos < length; pos++)
            {
                crc ^= data[pos];
                for (int i = 0; i < 8; i++)
                {
                    if ((crc & 1) != 0)
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    else
                        crc >>= 1;
                }
            }
            return crc;
        }

        public static bool TryParseResponse(byte[] response, out byte address, out byte[] data)
        {
            address = 0;
            data = null;

            // Five bytes is the shortest frame accepted; shorter input fails before any field is
            // read.
            if (response.Length < 5)
                return false;

            address = response[0];
            byte function = response[1];

            if (function == 0x03)
            {
                byte byteCount = response[2];
                // The frame is address, function, byte count, data and two CRC bytes; a byte count
                // of 4 therefore requires exactly 9 bytes.
                int expectedLength = 3 + byteCount + 2;
                if (response.Length != expectedLength)
                    return false;

                ushort crcCalc = ComputeCRC(response, expectedLength - 2);
                // The CRC is sent low byte first, so the first of the two trailing bytes is the
                // low byte.
                ushort crcRecv = (ushort)(response[expectedLength - 2] | (response[expectedLength - 1] << 8));
                if (crcCalc != crcRecv)
                    return false;

                data = new byte[byteCount];
                Array.Copy(response, 3, data, 0, byteCount);
                return true;
            }

            if (function == 0x06)
            {
                if (response.Length != 8)
                    return false;

                ushort crcCalc = ComputeCRC(response, 6);
                ushort crcRecv = (ushort)(response[response.Length - 2] | (response[response.Length - 1] << 8));
                if (crcCalc != crcRecv)
                    return false;

                data = new byte[2];
                // A 0x06 reply echoes the register address in bytes 2 and 3 and the written value
                // in bytes 4 and 5; only the value is returned.
                Array.Copy(response, 4, data, 0, 2);
                return true;
            }

            return false;
        }
    }
}
