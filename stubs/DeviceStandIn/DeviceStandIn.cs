/*
 * STAND-IN for the devices on the RS-485 line: Modbus RTU measuring points and one 4G module,
 * played on the far side of a pseudo-terminal. It is not the real firmware; it keeps each point's
 * registers as the program reads and writes them:
 *   0x0C alarm (1 while resistance >= threshold)  0x0D resistance value  0x0E its decimals
 *   0x0F voltage  0x11 test start  0x12 address  0x13 threshold (ohms)  0x15 test interval
 *   0x16 mode (1 resistance, 2 voltage)
 * Function 0x03 reads registers, 0x06 writes one and echoes the frame; a frame with a bad CRC or
 * for an absent address gets no answer. Text lines ending in CR LF go to the 4G module.
 *
 * Usage: DeviceStandIn <pty> <addr>:<ohms>[:<volts>[:<threshold>]] ...
 *                      [--dst <host>,<port>,<minutes>] [--user <user>,<password>]
 * Each request it handles is written to standard output, one line each.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace FENDARIA.Stubs
{
    internal class Point
    {
        public byte Address;
        public double Ohms;
        public int Decimals;
        public ushort Volts;
        public ushort Threshold = 1000;
        public ushort Interval = 24;
        public ushort Mode = 1;

        public ushort Read(int register)
        {
            switch (register)
            {
                case 0x0C: return (ushort)(Ohms >= Threshold ? 1 : 0);
                case 0x0D: return (ushort)Math.Round(Ohms * Math.Pow(10, Decimals));
                case 0x0E: return (ushort)Decimals;
                case 0x0F: return Volts;
                case 0x12: return Address;
                case 0x13: return Threshold;
                case 0x15: return Interval;
                case 0x16: return Mode;
                default: return 0;
            }
        }

        public void Write(int register, ushort value)
        {
            switch (register)
            {
                // 0x11 <- 1 starts a measurement: the stand-in's resistance is the one it was given.
                case 0x12: Address = (byte)value; break;
                case 0x13: Threshold = value; break;
                case 0x15: Interval = value; break;
                case 0x16: Mode = value; break;
            }
        }
    }

    internal static class Program
    {
        private static readonly List<Point> points = new List<Point>();
        private static string host = "localhost", port = "9000", minutes = "30", user = "user", password = "password";
        private static Stream line;

        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DeviceStandIn <pty> <addr>:<ohms>[:<volts>[:<threshold>]] ... [--dst h,p,m] [--user u,p]");
                return 2;
            }
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--dst" && i + 1 < args.Length)
                {
                    string[] f = args[++i].Split(',');
                    host = f[0]; port = f[1]; minutes = f[2];
                }
                else if (args[i] == "--user" && i + 1 < args.Length)
                {
                    string[] f = args[++i].Split(',');
                    user = f[0]; password = f[1];
                }
                else
                {
                    points.Add(ParsePoint(args[i]));
                }
            }
            line = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Console.WriteLine($"stand-in on {args[0]}: " + string.Join(" ", points.Select(p => $"{p.Address}={p.Ohms}Ω")));
            var buffer = new List<byte>();
            var chunk = new byte[256];
            int n;
            while ((n = line.Read(chunk, 0, chunk.Length)) > 0)
            {
                buffer.AddRange(chunk.Take(n));
                Consume(buffer);
            }
            return 0;
        }

        private static Point ParsePoint(string spec)
        {
            string[] f = spec.Split(':');
            string ohms = f[1];
            int dot = ohms.IndexOf('.');
            var point = new Point
            {
                Address = byte.Parse(f[0]),
                Ohms = double.Parse(ohms, CultureInfo.InvariantCulture),
                Decimals = dot < 0 ? 0 : ohms.Length - dot - 1,
            };
            if (f.Length > 2) point.Volts = ushort.Parse(f[2]);
            if (f.Length > 3) point.Threshold = ushort.Parse(f[3]);
            return point;
        }

        /// <summary>
        /// Takes every complete Modbus request or text line from the front of the buffer. Bytes
        /// that begin neither are dropped one at a time.
        /// </summary>
        private static void Consume(List<byte> buffer)
        {
            while (buffer.Count > 0)
            {
                if (buffer.Count >= 8 && (buffer[1] == 0x03 || buffer[1] == 0x06) && CrcOk(buffer.Take(8).ToArray()))
                {
                    byte[] frame = buffer.Take(8).ToArray();
                    buffer.RemoveRange(0, 8);
                    HandleModbus(frame);
                    continue;
                }
                int lf = buffer.IndexOf(0x0A);
                bool text = buffer[0] >= 0x20 && buffer[0] < 0x7F;
                if (text && lf >= 0)
                {
                    string command = Encoding.UTF8.GetString(buffer.Take(lf + 1).ToArray()).TrimEnd('\r', '\n');
                    buffer.RemoveRange(0, lf + 1);
                    HandleText(command);
                    continue;
                }
                if (buffer.Count >= 8 && !(text && lf < 0))
                {
                    buffer.RemoveAt(0);
                    continue;
                }
                break;
            }
        }

        private static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; b++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        private static bool CrcOk(byte[] frame) =>
            Crc(frame, frame.Length - 2) == (frame[frame.Length - 2] | frame[frame.Length - 1] << 8);

        private static void Send(byte[] reply)
        {
            line.Write(reply, 0, reply.Length);
            line.Flush();
        }

        private static void HandleModbus(byte[] frame)
        {
            Point point = points.FirstOrDefault(p => p.Address == frame[0]);
            int register = frame[2] << 8 | frame[3];
            int value = frame[4] << 8 | frame[5];
            Console.WriteLine($"{frame[0]} {(frame[1] == 3 ? "read" : "write")} 0x{register:X2} {value}{(point == null ? " (no device)" : "")}");
            if (point == null)
            {
                return;
            }
            if (frame[1] == 0x06)
            {
                point.Write(register, (ushort)value);
                Send(frame);
                return;
            }
            var reply = new byte[3 + 2 * value + 2];
            reply[0] = frame[0];
            reply[1] = 0x03;
            reply[2] = (byte)(2 * value);
            for (int i = 0; i < value; i++)
            {
                ushort word = point.Read(register + i);
                reply[3 + 2 * i] = (byte)(word >> 8);
                reply[4 + 2 * i] = (byte)word;
            }
            ushort crc = Crc(reply, reply.Length - 2);
            reply[reply.Length - 2] = (byte)crc;
            reply[reply.Length - 1] = (byte)(crc >> 8);
            Send(reply);
        }

        private static void HandleText(string command)
        {
            Console.WriteLine("4G " + (command.StartsWith("User/Pwd:") ? "User/Pwd:..." : command));
            string answer;
            Match account = Regex.Match(command, "^User/Pwd:\"(.*)\",\"Pwd\":\"(.*)\"$");
            if (command == "get dst=?")
            {
                answer = $"dst=86-99,{host},{port},{minutes}";
            }
            else if (command == "get user=")
            {
                answer = $"\"{user}\",\"{password}\"";
            }
            else if (command.StartsWith("dst=86-99,") && command.Split(',').Length == 4)
            {
                string[] f = command.Split(',');
                host = f[1]; port = f[2]; minutes = f[3];
                answer = "dst OK";
            }
            else if (account.Success)
            {
                user = account.Groups[1].Value;
                password = account.Groups[2].Value;
                answer = "User/Pwd OK";
            }
            else
            {
                answer = "ERROR";
            }
            Send(Encoding.UTF8.GetBytes(answer + "\r\n"));
        }
    }
}
