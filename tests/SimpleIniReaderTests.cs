/*
 * Tests a small INI reader that builds one flat table of keys, either from a file path or from
 * lines. Section headers, blank lines and comments give no keys, values are trimmed and unquoted,
 * lookups ignore case, and a missing file gives an empty table.
 */
using System;
using System.IO;
using Xunit;

namespace NationalInstruments.PinMapFramework.Tests
{
    public class SimpleIniReaderTests
    {
        [Fact]
        public void ReadsKeysAndValuesFromFile()
        {
            string filePath = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(filePath, new[] { "[Cfg]", "Name = Value" });

                SimpleIniReader reader = new SimpleIniReader(filePath);

                Assert.True(reader.TryGetValue("Name", out string value));
                Assert.Equal("Value", value);
            }
            finally
            {
                File.Delete(filePath);
            }
        }

        [Fact]
        public void SkipsBlanksCommentsAndSectionsAndTrimsSpacesAndQuotes()
        {
            // Each entry covers one rule: whitespace-only lines, ';' and '#' comments even after
            // leading spaces, a section header, a value holding '=', a quoted value with inner
            // quotes, and a tab-indented key.
            SimpleIniReader reader = new SimpleIniReader(new[]
            {
                "",
                "   ",
                "; Semicolon = comment",
                "  # Hash = comment",
                "[Section]",
                "Url = \"a=b\" ",
                "Quoted = \"a \"b\" c\" ",
                "\tTabbed = 1",
            });

            Assert.True(reader.TryGetValue("URL", out string url));
            // The line splits at its first '=', and the outer quotes and the trailing space are
            // removed, which leaves a=b.
            Assert.Equal("a=b", url);
            Assert.True(reader.TryGetValue("quoted", out string quoted));
            // Only the outer pair of quotes is removed, and the inner ones stay.
            Assert.Equal("a \"b\" c", quoted);
            Assert.True(reader.TryGetValue("\tTabbed", out _));
            Assert.False(reader.TryGetValue("; Semicolon", out _));
            Assert.False(reader.TryGetValue("# Hash", out _));
            Assert.False(reader.TryGetValue("[Section]", out _));
        }

        [Fact]
        public void KeyGivenTwiceInAnyCaseThrows()
        {
            // Sections do not separate keys, so Key in [A] and KEY in [B] clash as one key.
            Assert.Throws<ArgumentException>(() => new SimpleIniReader(new[] { "[A]", "Key = 1", "[B]", "KEY = 2" }));
        }

        [Fact]
        public void MissingFileGivesReaderWithNoKeys()
        {
            SimpleIniReader reader = new SimpleIniReader(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

            Assert.False(reader.TryGetValue("Key", out string value));
            Assert.Null(value);
        }

        [Fact]
        public void NullOrEmptyKeyGivesFalse()
        {
            SimpleIniReader reader = new SimpleIniReader(new[] { " = empty key" });

            Assert.False(reader.TryGetValue(null, out string nullKeyValue));
            Assert.Null(nullKeyValue);
            Assert.False(reader.TryGetValue("", out _));
        }
    }
}
