using System.Configuration;

namespace Updater.Properties
{
    /// <summary>
    /// The user's saved settings of the application.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// The English Name of the UI Language, as in SupportedLanguages [x,0].
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("English (United States)")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }
    }
}
