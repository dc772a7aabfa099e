/*
 * Holds one measuring point's editable name, resistance reading and alarm state as serializable
 * text. SiteDataBinder lets sites.dat be read back as the list of points and as nothing else.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FENDARIA
{
    [Serializable]
    public class SiteData
    {
        public string SiteName { get; set; } // 测点名称（可修改）
        public string RValue { get; set; }   // 电阻值
        public string AlarmStatus { get; set; } // 报警状态（正常/报警）
    }

    /// <summary>
    /// Binds only SiteData and List&lt;SiteData&gt;, whatever version of the program wrote them;
    /// any other type in the file fails the read with a SerializationException.
    /// </summary>
    public class SiteDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(SiteData).FullName)
                return typeof(SiteData);
            if (typeName.StartsWith("System.Collections.Generic.List`1[[" + typeof(SiteData).FullName + ","))
                return typeof(List<SiteData>);
            throw new SerializationException("sites.dat: " + typeName);
        }
    }
}
