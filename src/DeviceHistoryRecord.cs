/*
 * One stored reading: when it was taken, from which address, and its resistance in ohms.
 */
using System;

namespace FENDARIA
{
    public class DeviceHistoryRecord
    {
        public DateTime Timestamp { get; set; }
        public byte Address { get; set; }
        public double RValue { get; set; }
    }
}
