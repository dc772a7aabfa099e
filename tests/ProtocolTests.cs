// The Modbus rules that need no device: reply parsing, the CRC and register value bytes.
using System;
using Xunit;

namespace FENDARIA.Tests
{
    /// <summary>
    /// Covers the Modbus rules that work on bytes alone, so no serial port or device line is
    /// opened.
    /// </summary>
    public class ProtocolTests
    {
        /// <summary>
        /// Each body passed here ends with two zero bytes that AddCRC fills with the CRC, which
        /// gives the parser a frame whose check passes.
        /// </summary>
        private static byte[] Frame(params byte[] body) => CRC16.AddCRC(body);

        [Fact]
        public void ParserAcceptsReadAndWriteRepliesAndRejectsTheRest()
        {
            // For a 0x03 read reply, only the bytes counted by the third byte come back as data:
            // count 4 gives 00 7B 00 01.
            Assert.True(ModbusResponseParser.TryParseResponse(Frame(5, 0x03, 4, 0x00, 0x7B, 0x00, 0x01, 0, 0), out byte addr, out byte[] data));
            Assert.Equal(5, addr);
            Assert.Equal(new byte[] { 0x00, 0x7B, 0x00, 0x01 }, data);

            // For a 0x06 write echo, data holds only the last two bytes before the CRC, the
            // written value 0x012C, not the register number 0x0013.
            Assert.True(ModbusResponseParser.TryParseResponse(Frame(2, 0x06, 0x00, 0x13, 0x01, 0x2C, 0, 0), out addr, out data));
            Assert.Equal(new byte[] { 0x01, 0x2C }, data);

            Assert.False(ModbusResponseParser.TryParseResponse(new byte[] { 1, 3, 0, 0 }, out _, out _));
            // The count says 2 but an extra byte sits before the CRC, so the frame is refused even
            // though its CRC is right.
            byte[] longer = Frame(5, 0x03, 2, 0x00, 0x7B, 0, 0, 0);
            Assert.False(ModbusResponseParser.TryParseResponse(longer, out _, out _));
            byte[] bad = Frame(5, 0x03, 2, 0x00, 0x7B, 0, 0);
            bad[6] ^= 0xFF;
            Assert.False(ModbusResponseParser.TryParseResponse(bad, out _, out _));
            // Function 0x04 is refused even with a valid CRC.
            Assert.False(ModbusResponseParser.TryParseResponse(Frame(5, 0x04, 2, 0x00, 0x7B, 0, 0), out _, out _));
        }

        [Fact]
        public void AddCrcWritesTheParsersCrcLowByteFirst()
        {
            byte[] request = CRC16.AddCRC(new byte[] { 1, 0x03, 0x00, 0x00, 0x00, 0x0A, 0, 0 });
            // The CRC is computed over the first six bytes, so AddCRC and the parser must agree on
            // one CRC.
            ushort crc = ModbusResponseParser.ComputeCRC(request, 6);
            Assert.Equal((byte)(crc & 0xFF), request[6]);
            Assert.Equal((byte)(crc >> 8), request[7]);
            // Fixed bytes pin the CRC value itself, not only the two methods' agreement.
            Assert.Equal(new byte[] { 0xC5, 0xCD }, new[] { request[6], request[7] });
        }

        [Fact]
        public void RegisterBytesTruncateAndRefuseOutOfRange()
        {
            // 300.7 truncates to 300, which is 0x012C, sent high byte first.
            Assert.Equal(new byte[] { 0x01, 0x2C }, Utils.decimalToUshortBytes(300.7m));
            // 65536 is one past the ushort maximum; like -1 it throws instead of wrapping.
            Assert.Throws<OverflowException>(() => Utils.decimalToUshortBytes(65536m));
            Assert.Throws<OverflowException>(() => Utils.decimalToUshortBytes(-1m));
        }
    }
}
