namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// Which part of a number is written (NumberValueParameter.Part).
    /// </summary>
    public enum NumberPart
    {
        All = 0,
        IntegralPart = 1,
        FractionalPart = 2,
    }
}
