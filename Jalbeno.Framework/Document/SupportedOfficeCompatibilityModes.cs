namespace Jalbeno.Framework.Document
{
    /// <summary>The ids of the document compatibility modes.</summary>
    public static class SupportedOfficeCompatibilityModes
    {
        public const string Office2007To2013CompatibilityMode = "Office2007To2013CompatibilityMode";
    }
}
