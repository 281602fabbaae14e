namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// Which times of an appointment are written in front of it.
    /// </summary>
    public enum ShowTimes
    {
        Nothing = 0,
        Start = 1,
        StartAndEnd = 2,
    }
}
