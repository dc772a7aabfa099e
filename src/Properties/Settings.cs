/*
 * The user settings Form1 keeps across restarts: point count, columns, office, telephone and the
 * automatic test switch and interval (seconds). Save writes them to the user's config file.
 */
using System.Configuration;

namespace FENDARIA.Properties
{
    /// <summary>
    /// A single shared instance, Default, holds every setting. A value set through it is seen at
    /// once by all code that reads Default, and it lasts past a restart only once Save runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes coming from several threads are
        /// serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        /// <summary>
        /// Each indexer key must match its property's name, because that is the name the setting is
        /// stored under. A key with no matching property throws instead of giving a default.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int SiteNum
        {
            get => (int)this["SiteNum"];
            set => this["SiteNum"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("7")]
        public int ColumnNum
        {
            get => (int)this["ColumnNum"];
            set => this["ColumnNum"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OfficeInfo
        {
            get => (string)this["OfficeInfo"];
            set => this["OfficeInfo"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string TelePhoneNumber
        {
            get => (string)this["TelePhoneNumber"];
            set => this["TelePhoneNumber"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool TestEnable
        {
            get => (bool)this["TestEnable"];
            set => this["TestEnable"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("60")]
        public int TestInteval
        {
            get => (int)this["TestInteval"];
            set => this["TestInteval"] = value;
        }
    }
}
