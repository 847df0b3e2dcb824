/*
 * Decides whether a named feature is switched on by looking it up in an INI settings file. The
 * public call builds the settings file path under the common application data folder, and each
 * overload wraps its source (a path or preloaded lines) in a SimpleIniReader before one private
 * check reads the value.
 */
using System;
using System.IO;

namespace NationalInstruments.PinMapFramework
{
    public static class ExtensionSettings
    {
        private static string GetPinmapExtensionSettingsFilePath()
        {
            string commonDataDirectory =
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string extensionSettingsFileRelativePath =
                Path.Combine("National Instruments", "Shared", "PinMapEditor", "Cfg", "PinmapExtensionSettings.ini");
            return Path.Combine(commonDataDirectory, extensionSettingsFileRelativePath);
        }

        public static bool IsFeatureEnabledInSettingsFile(ExtensionSettingsFeature feature)
        {
            return IsFeatureEnabledInSettingsFile(GetPinmapExtensionSettingsFilePath(), feature);
        }

        internal static bool IsFeatureEnabledInSettingsFile(string[] fileContents, ExtensionSettingsFeature feature)
        {
            return IsFeatureEnabledInSettingsFile(new SimpleIniReader(fileContents), feature);
        }

        /// <summary>
        /// A path that does not exist gives an empty reader, so every feature reads as disabled.
        /// </summary>
        internal static bool IsFeatureEnabledInSettingsFile(string configFilePath, ExtensionSettingsFeature feature)
        {
            return IsFeatureEnabledInSettingsFile(new SimpleIniReader(configFilePath), feature);
        }

        private static bool IsFeatureEnabledInSettingsFile(SimpleIniReader extensionsSettingsReader, ExtensionSettingsFeature feature)
        {
            extensionsSettingsReader.TryGetValue(feature.ToString(), out string value);
            // A missing key leaves value null, and bool.TryParse fails on null, so absent or
            // non-boolean entries count as disabled; "true" in any letter case enables the
            // feature.
            return bool.TryParse(value, out bool isEnabled) && isEnabled;
        }
    }
}
