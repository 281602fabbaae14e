namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// The step a value is rounded to (Rounding.RoundValue), half away from zero.
    /// </summary>
    public enum Round
    {
        None = 0,
        Full = 1,
        Half = 2,
        Quarter = 3,
        OneTenth = 4,
        OneHundredth = 5,
    }
}
