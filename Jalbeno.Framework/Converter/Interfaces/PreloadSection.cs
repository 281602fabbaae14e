namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>Which related data a converter field needs loaded with its records.</summary>
    public enum PreloadSection
    {
        NoPreLoadings,
        Activity,
        Activities,
        Members,
        Cast,
        SpecialFreePrice,
        Subscriptions
    }
}
