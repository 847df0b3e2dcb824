using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NationalInstruments.PinMapFramework
{
    /// <summary>
    /// Simple class that reads *.ini files and returns a name-value pair dictionary value.
    /// </summary>
    public class SimpleIniReader
    {
        private Dictionary<string, string> mKeysToValues = new Dictionary<string, string>();

        /// <summary>
        /// Constructor that accepts the ini file path, and reads the key-value pairs
        /// from the ini configuration file, to an internal dictionary.
        /// </summary>
        /// <param name="filePath">The complete ini configuration file path and name.</param>
        public SimpleIniReader(string filePath)
        {
            // A missing file is not an error: the reader keeps its empty dictionary and every
            // lookup fails.
            if (File.Exists(filePath))
            {
                mKeysToValues = ParseKeysAndValues(File.ReadLines(filePath));
            }
        }

        /// <summary>
        /// Constructor that accepts the complete ini file contents, as a loaded string
        /// array, and reads the key-value pairs from that array,
        /// to an internal dictionary.
        /// </summary>
        /// <param name="linesInConfigurationFile">An array with the complete configuration file
        /// that has been loaded into memory.</param>
        public SimpleIniReader(string[] linesInConfigurationFile)
        {
            mKeysToValues = ParseKeysAndValues(linesInConfigurationFile);
        }

        /// <summary>
        /// Section headers are dropped, so keys from all sections share one flat namespace. A key
        /// repeated anywhere, even differing only in case, makes ToDictionary throw
        /// ArgumentException.
        /// </summary>
        private static Dictionary<string, string> ParseKeysAndValues(IEnumerable<string> lines)
        {
            return lines
                .Where(line => string.IsNullOrWhiteSpace(line) == false &&
                               line.Trim().StartsWith(";") == false &&
                               line.Trim().StartsWith("#") == false) // Remove blanks and comments
                .Select(line => line.Split(new[] { '=' }, 2)) // Only split at the first '='
                .Where(parts => parts.Length == 2) // Skip lines without a key-value pair, such as section headers
                .ToDictionary(
                    parts => StripWhitespaceAndQuotes(parts[0]),
                    parts => StripWhitespaceAndQuotes(parts[1]),
                    StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only spaces and double quotes are trimmed, from both ends; tabs stay, and quotes inside
        /// the text are kept, e.g. ' "on" ' becomes "on".
        /// </summary>
        private static string StripWhitespaceAndQuotes(string str)
        {
            return str.Trim(' ', '"');
        }

        /// <summary>
        /// Attempt to access the dictionary, to retrieve the value
        /// corresponding to the specified key.
        /// 
        /// Key matching is case insensitive.
        /// </summary>
        /// <param name="key">The key (to the dictionary) for which we are trying
        /// to retrieve a value.</param>
        /// <param name="value">The output value resulting from the retrieval attempt.
        /// Returns null if key does not exist in the dictionary.</param>
        /// <returns>Returns true of the value was successfully retrieved from
        /// the dictionary given the specified key, false otherwise.</returns>
        public bool TryGetValue(string key, out string value)
        {
            // Guards the dictionary lookup, which would throw on a null key.
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }
            return mKeysToValues.TryGetValue(key, out value);
        }
    }
}
