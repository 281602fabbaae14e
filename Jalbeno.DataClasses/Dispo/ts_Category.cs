namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The areas of the program that have colours of their own (see CategoryColors).</summary>
    public enum ts_Category
    {
        Default = 0,
        ServiceManagement = 1,
        Scheduling = 2,
        Warehouse = 3,
        Costuming = 4,
        Reports = 5,
        ActivitieCalendar = 6,
        Archive = 7,
    }
}
