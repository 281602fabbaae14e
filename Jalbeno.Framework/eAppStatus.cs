namespace Jalbeno.Framework
{
    /// <summary>
    /// Status of an appointment as shown in calendars.
    /// </summary>
    public enum eAppStatus
    {
        Normal = 0,
        Absent = 1,
        OnStreet = 2,
        Storniert = 3,
        Delete = 4,
    }
}
