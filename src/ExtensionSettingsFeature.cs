/*
 * Declares an enum naming three extension settings features.
 */
namespace NationalInstruments.PinMapFramework
{
    /// <summary>
    /// Values are implicit (0, 1, 2 by order), so reordering changes them.
    /// </summary>
    public enum ExtensionSettingsFeature
    {
        MatrixSwitchPinmapSupport,

        HideDeembeddingControls,

        EcutsGui
    }
}
