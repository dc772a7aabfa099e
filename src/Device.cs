/*
 * One device on the RS-485 bus and the read commands PollingManager sends it in turn. A new device
 * carries the resistance read (register 0x0C, three registers: alarm, value, decimals), which is
 * the reply Form1 decodes; Form4 and Form5 replace the list with their own commands.
 */
using System;
using System.Collections.Generic;

namespace FENDARIA
{
    public class Device
    {
        public byte Address { get; }
        public List<DeviceCommand> Commands { get; set; }
        /// <summary>
        /// Set by PollingManager after each poll: true when the last request got no answer.
        /// </summary>
        public bool isTimeOut { get; set; }

        public Device(byte address)
        {
            Address = address;
            Commands = new List<DeviceCommand>
            {
                new DeviceCommand("电阻及报警值", 0x0C, 1000)
            };
        }
    }

    public class DeviceCommand
    {
        public string Name { get; }
        /// <summary>
        /// The start register of the read, which also fixes its length (see PollingManager).
        /// </summary>
        public byte FunctionCode { get; }
        public int TimeoutMs { get; }
        public DateTime LastTime { get; set; }

        public DeviceCommand(string name, byte functionCode, int timeoutMs)
        {
            Name = name;
            FunctionCode = functionCode;
            TimeoutMs = timeoutMs;
        }
    }
}
