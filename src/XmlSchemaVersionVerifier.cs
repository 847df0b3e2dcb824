using System;
using System.IO;
using System.Xml;

namespace NationalInstruments.PinMapFramework
{
    /// <summary>
    /// Base class that verifies if the XML file being read has the correct schema version
    /// specified.
    /// </summary>
    public abstract class XmlSchemaVersionVerifier
    {
        /// <summary>
        /// The versioned XML element being validated.
        /// </summary>
        protected abstract string VersionedElement { get; }

        /// <summary>
        /// An error message string template to be returned when the XML file being read
        /// contains an invalid schema version -or- is missing the schema version entirely.
        /// 
        /// The template is passed two arguments:
        /// - the 1st argument is the XML line number where the parsing error occurred
        /// - the 2nd argument is the version-specific error message.
        /// 
        /// For example: Error parsing line number {0}: {1}
        /// </summary>
        protected abstract string XmlValidationErrorMessage { get; }

        /// <summary>
        /// A warning message string template to be returned when the XML file being read
        /// contains an invalid, but potentially supported, schema version.
        /// 
        /// The template is passed two arguments:
        /// - the 1st argument is the XML line number where the parsing error occurred
        /// - the 2nd argument is the version-specific error message.
        /// 
        /// For example: Error parsing line number {0}: {1}
        /// </summary>
        protected abstract string XmlValidationWarningMessage { get; }

        /// <summary>
        /// A string template for an error message returned when the versioned XML element contains an invalid schema version.
        /// 
        /// The template is passed two arguments.
        /// - the 1st argument is the schema version provided.
        /// - the 2nd argument is the current major schema version that is supported.
        /// 
        /// Example might be: The schema version '{0}' of the '2D Pin Map' file is incompatible with this version of '{1}'.
        ///  Upgrade this file to the version of the current editor using the Pin Map Editor.
        /// </summary>
        protected abstract string InvalidXmlSchemaVersionErrorMessage { get; }

        /// <summary>
        /// A string template for a warning message returned when the versioned XML element contains
        /// an invalid, but potentially supported, schema version.
        /// 
        /// The template is passed one argument:
        /// - the schema version provided.
        /// 
        /// Example might be: Invalid version '{0}'.
        /// </summary>
        protected abstract string InvalidXmlSchemaVersionWarningMessage { get; }

        /// <summary>
        /// A string template for an error message when the versioned XML element is missing the schema version.
        /// </summary>
        protected abstract string MissingXmlSchemaVersionErrorMessage { get; }

        /// <summary>
        /// Reads the versioned XML element, verifying the schema version specified.
        /// This method is expecting a schema version to be specified in the input XML stream.
        /// If no schema version is specified, validation fails.
        /// </summary>
        /// <param name="streamReader">The text reader into the input XML stream we are reading.</param>
        /// <param name="errorMessage">out - the validation error message if validation fails.</param>
        /// <returns>true if the schema version is valid, false if the schema version is missing or is invalid.</returns>
        public bool ValidateSchemaVersion(TextReader streamReader, out string errorMessage)
        {
            return ValidateSchemaVersion(streamReader, allowMissingVersion: false, errorMessage: out errorMessage);
        }

        /// <summary>
        /// Reads the versioned XML element, verifying the schema version specified.
        /// This method allows for the schema version to not be provided in the input XML stream.
        /// If no schema version is specified, validation succeeds.
        /// If a schema version is specified, it must be valid.
        /// </summary>
        /// <param name="streamReader">The text reader into the input XML stream we are reading.</param>
        /// <param name="errorMessage">out - the validation error message if validation fails.</param>
        /// <returns>true if the schema version is valid or missing, false if the schema version is invalid.</returns>
        public bool ValidateSchemaVersionIfSpecified(TextReader streamReader, out string errorMessage)
        {
            return ValidateSchemaVersion(streamReader, allowMissingVersion: true, errorMessage: out errorMessage);
        }

        /// <summary>
        /// Returns false only for a missing version that is not allowed or an unsupported one. A
        /// future minor version still returns true, yet fills errorMessage with a warning, so
        /// callers must check the message even on success.
        /// </summary>
        private bool ValidateSchemaVersion(TextReader streamReader,
            bool allowMissingVersion,
            out string errorMessage)
        {
            bool isValid = true;
            errorMessage = null;

            try
            {
                // CloseInput = false leaves the caller's reader open after the XmlReader is
                // disposed, so the caller keeps ownership of it.
                XmlReaderSettings settings = new XmlReaderSettings() { CloseInput = false };

                using (XmlReader xmlReader = XmlReader.Create(streamReader, settings))
                {
                    // MoveToContent skips the declaration, comments and whitespace, so only the
                    // root element is inspected; an empty document or a non-element root passes as
                    // valid.
                    if (xmlReader.MoveToContent() == XmlNodeType.Element)
                    {
                        // XmlReader.Create returns readers that implement IXmlLineInfo, so this
                        // cast gives the line number used in the messages.
                        IXmlLineInfo lineInfo = (IXmlLineInfo)xmlReader;

                        // EndsWith matches the name with any prefix, e.g. "ns:PinMap" matches
                        // "PinMap"; it is ordinal and case sensitive, and a root that does not
                        // match passes as valid.
                        if (xmlReader.Name.EndsWith(VersionedElement, StringComparison.Ordinal))
                        {
                            string schemaVersion = xmlReader.GetAttribute("schemaVersion");
                            // The line number is that of the root element, where the attribute
                            // sits, not of the attribute itself.
                            int lineNum = lineInfo.LineNumber;

                            if (schemaVersion == null)
                            {
                                if (!allowMissingVersion)
                                {
                                    // You should ALWAYS create an XML file with a string schemaVersion attribute.
                                    isValid = false;
                                    errorMessage = string.Format(XmlValidationErrorMessage, lineNum, MissingXmlSchemaVersionErrorMessage);
                                }
                            }
                            else if (!IsSupportedSchemaVersion(schemaVersion))
                            {
                                isValid = false;
                                // Only the major part of the current version goes into the
                                // message, e.g. a current version 3.2 is reported as "3".
                                string xmlSchemaVersionErrorMessage =
                                    string.Format(InvalidXmlSchemaVersionErrorMessage,
                                        schemaVersion,
                                        CurrentSchemaVersion.Major);
                                errorMessage = string.Format(XmlValidationErrorMessage, lineNum, xmlSchemaVersionErrorMessage);
                            }
                            else if (IsFutureSupportedSchemaVersion(schemaVersion))
                            {
                                string xmlSchemaVersionMessage =
                                    string.Format(InvalidXmlSchemaVersionWarningMessage, schemaVersion);
                                errorMessage = string.Format(XmlValidationWarningMessage, lineNum, xmlSchemaVersionMessage);
                            }
                        }
                    }
                }
            }
            catch (XmlException)
            {
                // Ignore any parsing exceptions while checking just for the version.
                // The full file parsing phase will catch these exceptions later.
            }

            return isValid;
        }

        /// <summary>
        /// Gets the current schema version of this Pin Map Framework DLL.
        /// </summary>
        protected abstract Version CurrentSchemaVersion { get; }

        /// <summary>
        /// Verifies if the supplied schema version is supported, or one previously supported,
        /// by the currently existing Pin Map Framework DLL.
        /// 
        /// This check is mainly used for reading input files - checking if it is an old file.
        /// </summary>
        /// <param name="schemaVersion">The XML file schema version specification.</param>
        /// <returns>Returns true if the specified schema version is supported, false otherwise.</returns>
        protected abstract bool IsSupportedSchemaVersion(string schemaVersion);

        /// <summary>
        /// Verifies if the supplied schema version is potentially from a future version (minor versions),
        /// but otherwise valid schema version;
        /// </summary>
        /// <param name="schemaVersion">The XML file schema version specification.</param>
        /// <returns>Returns true if the specified schema version is a potentially future supported schema version.</returns>
        protected abstract bool IsFutureSupportedSchemaVersion(string schemaVersion);
    }
}
