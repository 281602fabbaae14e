namespace Jalbeno.Framework
{
    /// <summary>
    /// How an exported calendar entry shows the time (free/busy).
    /// </summary>
    public enum BusyState
    {
        Free = 0,
        Tentative = 1,
        Busy = 2,
        OutOfOffice = 3,
    }
}
