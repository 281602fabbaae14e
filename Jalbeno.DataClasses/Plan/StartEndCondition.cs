namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Whether the first or the last of several entries gives the start or end.</summary>
    public enum StartEndCondition
    {
        First = 0,
        Last = 1,
    }
}
