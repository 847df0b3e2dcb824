using System;
using System.Resources;

namespace NationalInstruments.PinMapFramework
{
    /// <summary>
    /// Provides an easy way to retrieve localized text strings
    /// by supplying the name of the XML property being read.
    /// </summary>
    public static class TextLocalizer
    {
        /// <summary>
        /// Lazy defers building each resource manager until first use; the default Lazy mode is
        /// thread safe, so concurrent first calls share one instance.
        /// </summary>
        private static readonly Lazy<ResourceManager> sLocalizedStringsResourceManager =
            new Lazy<ResourceManager>(() => new ResourceManager(
                typeof(NationalInstruments.PinMapFramework.Properties.LocalizedStrings).FullName,
                typeof(NationalInstruments.PinMapFramework.Properties.LocalizedStrings).Assembly));

        private static readonly Lazy<ResourceManager> sErrorMessagesResourceManager =
            new Lazy<ResourceManager>(() => new ResourceManager(
                typeof(NationalInstruments.PinMapFramework.Properties.ErrorMessages).FullName,
                typeof(NationalInstruments.PinMapFramework.Properties.ErrorMessages).Assembly));

        private static string GetResourceFromResourceManager(ResourceManager resourceManager, string resource)
        {
            // GetString looks up the current UI culture and falls back to the neutral resources.
            string text = resourceManager.GetString(resource);

            //if localized string does not exist -> return property passed in, so as to be able to visually distinguish
            //between missing properties and actual unlocalized text property values.
            return text ?? resource;
        }

        /// <summary>
        /// Attempts to retrieve the corresponding localized string for the
        /// specified property name.
        /// </summary>
        /// <param name="propertyName">The XML property name we are
        /// attempting to retrieve the localized string for.</param>
        /// <returns>The localized string if found, the property name otherwise.</returns>
        public static string GetLocalizedStringFromPropertyName(string propertyName)
        {
            return GetResourceFromResourceManager(sLocalizedStringsResourceManager.Value, propertyName);
        }

        /// <summary>
        /// Attempts to retrieve the corresponding error message for the specified property name.
        /// </summary>
        /// <param name="propertyName">The XML property name we are
        /// attempting to retrieve the error message for.</param>
        /// <returns>The error message if found, the property name otherwise.</returns>
        public static string GetLocalizedErrorFromPropertyName(string propertyName)
        {
            return GetResourceFromResourceManager(sErrorMessagesResourceManager.Value, propertyName);
        }
    }
}
