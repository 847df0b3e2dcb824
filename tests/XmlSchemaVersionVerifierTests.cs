/*
 * Tests the base schema version verifier through a nested PinMap subclass whose current version is
 * 3.2. Each case feeds XML from a StringReader and checks both the result and the message, which
 * is filled from the subclass templates as XML line number, then text. The cases cover the current
 * version, a missing version with and without the lenient call, an unsupported major, a later
 * minor, roots and XML that are not checked, and the caller's reader staying open.
 */
using System;
using System.IO;
using Xunit;

namespace NationalInstruments.PinMapFramework.Tests
{
    public class XmlSchemaVersionVerifierTests
    {
        /// <summary>
        /// A caller's verifier for PinMap files, whose current schema version is 3.2.
        /// </summary>
        private class PinMapSchemaVersionVerifier : XmlSchemaVersionVerifier
        {
            protected override string VersionedElement => "PinMap";

            protected override string XmlValidationErrorMessage => "Error on line {0}: {1}";

            protected override string XmlValidationWarningMessage => "Warning on line {0}: {1}";

            protected override string InvalidXmlSchemaVersionErrorMessage => "Version '{0}' is incompatible with version {1}.";

            protected override string InvalidXmlSchemaVersionWarningMessage => "Invalid version '{0}'.";

            protected override string MissingXmlSchemaVersionErrorMessage => "Missing version.";

            protected override Version CurrentSchemaVersion => new Version(3, 2);

            protected override bool IsSupportedSchemaVersion(string schemaVersion)
            {
                return Version.TryParse(schemaVersion, out Version version) && version.Major == CurrentSchemaVersion.Major;
            }

            protected override bool IsFutureSupportedSchemaVersion(string schemaVersion)
            {
                return Version.Parse(schemaVersion) > CurrentSchemaVersion;
            }
        }

        /// <summary>
        /// xUnit makes a new test class instance for each test, so every test gets its own
        /// verifier.
        /// </summary>
        private readonly PinMapSchemaVersionVerifier mVerifier = new PinMapSchemaVersionVerifier();

        [Fact]
        public void CurrentVersionIsValidWithNoMessage()
        {
            Assert.True(mVerifier.ValidateSchemaVersion(new StringReader("<PinMap schemaVersion=\"3.2\"/>"), out string errorMessage));
            Assert.Null(errorMessage);
        }

        [Fact]
        public void MissingVersionFailsUnlessAllowed()
        {
            string xml = "<?xml version=\"1.0\"?>\n<!-- pins -->\n<PinMap>\n</PinMap>";

            Assert.False(mVerifier.ValidateSchemaVersion(new StringReader(xml), out string errorMessage));
            Assert.Equal("Error on line 3: Missing version.", errorMessage);
            Assert.True(mVerifier.ValidateSchemaVersionIfSpecified(new StringReader(xml), out errorMessage));
            Assert.Null(errorMessage);
        }

        [Fact]
        public void UnsupportedVersionFailsWithCurrentMajorVersion()
        {
            Assert.False(mVerifier.ValidateSchemaVersionIfSpecified(new StringReader("<PinMap schemaVersion=\"2.0\"/>"), out string errorMessage));
            // Major 2 differs from 3, so the check fails. The second slot of the template gets
            // only the current major, 3, and not 3.2.
            Assert.Equal("Error on line 1: Version '2.0' is incompatible with version 3.", errorMessage);
        }

        [Fact]
        public void FutureMinorVersionPassesWithWarning()
        {
            Assert.True(mVerifier.ValidateSchemaVersion(new StringReader("<ns:PinMap xmlns:ns=\"urn:pins\" schemaVersion=\"3.5\"/>"), out string errorMessage));
            // The prefixed name still matches PinMap. Since 3.5 shares major 3 and is later than
            // 3.2, it passes but returns the warning template.
            Assert.Equal("Warning on line 1: Invalid version '3.5'.", errorMessage);
        }

        [Fact]
        public void OtherRootAndMalformedXmlPass()
        {
            Assert.True(mVerifier.ValidateSchemaVersion(new StringReader("<PinMapping schemaVersion=\"2.0\"/>"), out string errorMessage));
            Assert.Null(errorMessage);
            // A culture comparison would ignore the trailing tatweel and take this root for PinMap.
            Assert.True(mVerifier.ValidateSchemaVersion(new StringReader("<PinMap\u0640 schemaVersion=\"2.0\"/>"), out errorMessage));
            Assert.Null(errorMessage);
            // The start tag is never closed, yet the result is valid with no message even though
            // 2.0 is unsupported.
            Assert.True(mVerifier.ValidateSchemaVersion(new StringReader("<PinMap schemaVersion=\"2.0\""), out errorMessage));
            Assert.Null(errorMessage);
        }

        [Fact]
        public void CallersReaderIsLeftOpen()
        {
            StringReader reader = new StringReader("<PinMap schemaVersion=\"3.2\"/>");

            mVerifier.ValidateSchemaVersion(reader, out _);

            // Peek on a disposed StringReader throws ObjectDisposedException, so this call fails
            // the test if the verifier closed the reader.
            reader.Peek();
        }
    }
}
