namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// A yes/no setting that may be left to the default.
    /// </summary>
    public enum DefaultBoolean
    {
        Default = 0,
        True = 1,
        False = 2,
    }
}
