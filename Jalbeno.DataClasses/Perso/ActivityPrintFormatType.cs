namespace Jalbeno.DataClasses.Perso
{
    /// <summary>How a printed roster's header writes an activity: as the print layout says, as the department's header cell format says, or by a format of the layout's own.</summary>
    public enum ActivityPrintFormatType
    {
        RosterPrinterSetting = 0,
        DepartmentSetting = 1,
        CustomFormat = 2,
    }
}
