/*
 * Tests how extension settings features are read as on or off, both through the path overload with
 * a temporary file and through the overload that takes lines directly. Only a value that reads as
 * true enables a feature; anything else, including a missing file, reads as disabled.
 */
using System.IO;
using Xunit;

namespace NationalInstruments.PinMapFramework.Tests
{
    public class ExtensionSettingsTests
    {
        [Fact]
        public void FeatureSetToTrueInSettingsFileIsEnabled()
        {
            // GetTempFileName creates an empty file, so the finally block must delete it even when
            // an assertion fails.
            string filePath = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(filePath, new[] { "[Features]", "EcutsGui = true" });

                Assert.True(ExtensionSettings.IsFeatureEnabledInSettingsFile(filePath, ExtensionSettingsFeature.EcutsGui));
                Assert.False(ExtensionSettings.IsFeatureEnabledInSettingsFile(filePath, ExtensionSettingsFeature.HideDeembeddingControls));
            }
            finally
            {
                File.Delete(filePath);
            }
        }

        [Fact]
        public void KeyIsTheFeatureNameMatchedCaseInsensitively()
        {
            // A line with no spaces around the equals sign still matches, and so do a key and a
            // value in other case.
            Assert.True(ExtensionSettings.IsFeatureEnabledInSettingsFile(
                new[] { "ecutsgui=TRUE" }, ExtensionSettingsFeature.EcutsGui));
        }

        [Fact]
        public void ValueThatIsNotBooleanTrueOrMissingKeyOrFileReadsAsDisabled()
        {
            string[] fileContents = { "MatrixSwitchPinmapSupport = false", "HideDeembeddingControls = yes", "EcutsGui =" };

            Assert.False(ExtensionSettings.IsFeatureEnabledInSettingsFile(fileContents, ExtensionSettingsFeature.MatrixSwitchPinmapSupport));
            Assert.False(ExtensionSettings.IsFeatureEnabledInSettingsFile(fileContents, ExtensionSettingsFeature.HideDeembeddingControls));
            Assert.False(ExtensionSettings.IsFeatureEnabledInSettingsFile(fileContents, ExtensionSettingsFeature.EcutsGui));
            Assert.False(ExtensionSettings.IsFeatureEnabledInSettingsFile(new[] { "Other = true" }, ExtensionSettingsFeature.EcutsGui));
            // A random name in the temp folder gives a path with no file, and the lookup returns
            // false instead of throwing.
            string missingFilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Assert.False(ExtensionSettings.IsFeatureEnabledInSettingsFile(missingFilePath, ExtensionSettingsFeature.EcutsGui));
        }
    }
}
