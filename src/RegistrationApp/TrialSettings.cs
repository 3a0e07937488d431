using System;
using System.Configuration;

namespace RegistrationApp
{
    /// <summary>
    /// The trial's counts, kept in the user's settings: when the program first ran and how many
    /// files it has converted since.
    /// </summary>
    public sealed class TrialSettings : ApplicationSettingsBase
    {
        [UserScopedSetting]
        public DateTime FirstRun
        {
            get { return this["FirstRun"] as DateTime? ?? DateTime.MinValue; }
            set { this["FirstRun"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ConvertedFiles
        {
            get { return (int)this["ConvertedFiles"]; }
            set { this["ConvertedFiles"] = value; }
        }
    }
}
