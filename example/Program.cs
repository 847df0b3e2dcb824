/*
 * Runs a console check against one XML file: it prints whether each extension settings feature is
 * on, prints two texts looked up by resource name, then checks the file's schema version with a
 * PinMap verifier whose current version is 1.0. The verifier subclass only supplies the element
 * name, the message templates and the version rules.
 */
using System;
using System.IO;

namespace NationalInstruments.PinMapFramework.Example
{
    /// <summary>
    /// Verifies the schema version of PinMap files, whose current schema version is 1.0.
    /// </summary>
    public class PinMapSchemaVersionVerifier : XmlSchemaVersionVerifier
    {
        protected override string VersionedElement => "PinMap";

        protected override string XmlValidationErrorMessage => "Error parsing line number {0}: {1}";

        protected override string XmlValidationWarningMessage => "Warning parsing line number {0}: {1}";

        protected override string InvalidXmlSchemaVersionErrorMessage =>
            "The schema version '{0}' of the pin map file is incompatible with version {1} of this editor.";

        protected override string InvalidXmlSchemaVersionWarningMessage => "Invalid version '{0}'.";

        protected override string MissingXmlSchemaVersionErrorMessage => "The pin map file has no schema version.";

        protected override Version CurrentSchemaVersion => new Version(1, 0);

        protected override bool IsSupportedSchemaVersion(string schemaVersion)
        {
            // Any version with the same major counts as supported, whatever the minor: with
            // current 1.0, "1.7" passes, while "2.0" or a string that does not parse fails.
            return Version.TryParse(schemaVersion, out Version version) && version.Major == CurrentSchemaVersion.Major;
        }

        protected override bool IsFutureSupportedSchemaVersion(string schemaVersion)
        {
            // Compares the whole version, so "1.3" is later than 1.0 but "1.0" is not.
            return Version.Parse(schemaVersion) > CurrentSchemaVersion;
        }
    }

    /// <summary>
    /// Shows each job of the library: feature switches, localized text and schema version checks.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: dotnet run --project example -- <xml file>");
                // Exit code 2 marks a wrong argument count; a run that gets past this check
                // returns 0 whether the file is valid or not.
                return 2;
            }

            foreach (ExtensionSettingsFeature feature in Enum.GetValues<ExtensionSettingsFeature>())
            {
                bool isEnabled = ExtensionSettings.IsFeatureEnabledInSettingsFile(feature);
                Console.WriteLine($"{feature}: {(isEnabled ? "enabled" : "disabled")}");
            }

            Console.WriteLine(TextLocalizer.GetLocalizedStringFromPropertyName("AddPinsHere"));
            Console.WriteLine(TextLocalizer.GetLocalizedErrorFromPropertyName("DuplicatePinNamesErrorMessage"));

            // The reader throws here if the path cannot be opened, and the using block closes it
            // after validation.
            using (StreamReader streamReader = new StreamReader(args[0]))
            {
                bool isValid = new PinMapSchemaVersionVerifier().ValidateSchemaVersion(streamReader, out string errorMessage);
                Console.WriteLine($"{args[0]}: {(isValid ? "valid" : "invalid")} {errorMessage}");
            }
            return 0;
        }
    }
}
