/*
 * Holds one measuring point's editable name, resistance reading and alarm state as serializable
 * text.
 */
using System;

namespace FENDARIA
{
    [Serializable]
    public class SiteData
    {
        public string SiteName { get; set; } // 测点名称（可修改）
        public string RValue { get; set; }   // 电阻值
        public string AlarmStatus { get; set; } // 报警状态（正常/报警）
    }
}
