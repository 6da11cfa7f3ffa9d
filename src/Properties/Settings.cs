/*
 * Keeps two user-scoped strings between runs through ApplicationSettingsBase; each property reads
 * and writes the base indexer under its own name and starts as an empty string.
 */
using System.Configuration;

namespace _2DTDMScheduler.Properties
{
    /// <summary>User settings: the scheduler executable and the HotSpot folder, kept between runs.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one shared instance so that calls from several threads are
        /// serialized.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string schedulerpath
        {
            // The indexer key must equal the property name, or the base class finds no such
            // setting.
            get { return (string)this["schedulerpath"]; }
            set { this["schedulerpath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string hotspotpath
        {
            get { return (string)this["hotspotpath"]; }
            set { this["hotspotpath"] = value; }
        }
    }
}
