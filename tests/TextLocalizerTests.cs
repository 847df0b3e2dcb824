/*
 * Tests lookups of UI text and error text by resource property name. Known names give their text,
 * unknown names come back unchanged, and each string property of both resource classes must hold
 * non-blank text.
 */
using System.Reflection;
using NationalInstruments.PinMapFramework.Properties;
using Xunit;

namespace NationalInstruments.PinMapFramework.Tests
{
    public class TextLocalizerTests
    {
        [Fact]
        public void ReturnsUiTextForItsName()
        {
            Assert.Equal("Add channels here", TextLocalizer.GetLocalizedStringFromPropertyName("AddChannelsHere"));
        }

        [Fact]
        public void ReturnsErrorMessageTextForItsName()
        {
            Assert.Equal("XML validation error: {0}", TextLocalizer.GetLocalizedErrorFromPropertyName("XmlValidationErrorMessage"));
        }

        [Fact]
        public void UnknownNameComesBackAsItself()
        {
            // The name itself comes back, so a missing resource shows up as its key and does not
            // cause a failure.
            Assert.Equal("NoSuchMessage", TextLocalizer.GetLocalizedErrorFromPropertyName("NoSuchMessage"));
            Assert.Equal("NoSuchString", TextLocalizer.GetLocalizedStringFromPropertyName("NoSuchString"));
        }

        [Theory]
        [InlineData(typeof(ErrorMessages))]
        [InlineData(typeof(LocalizedStrings))]
        public void EveryResourcePropertyHasText(System.Type resourceClass)
        {
            // Static properties are read with a null target. Properties that are not strings are
            // skipped, and the property name serves as the failure message.
            foreach (PropertyInfo property in resourceClass.GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (property.PropertyType == typeof(string))
                {
                    Assert.False(string.IsNullOrWhiteSpace((string)property.GetValue(null)), property.Name);
                }
            }
        }
    }
}
