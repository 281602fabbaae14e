/*
 * Numbers the navigation tree nodes with byte values from 0 to 39, each name having its own value.
 */
namespace Jalbeno.Data
{
    public enum eNavigationTreeNodeId : byte
    {
        Dashboard = 0,
        Arbeitszeiten = 1,
        AutomaticBackgroundJobs = 2,
        Abwesenheiten = 3,
        Anträge = 4,
        /// <summary>
        /// German and English names for similar areas are separate values, for example Orchester is
        /// 5 and Orchestra is 26, so they never compare equal.
        /// </summary>
        Orchester = 5,
        Pläne = 6,
        Produktionen = 7,
        Webkalender = 8,
        Dienstpläne = 9,
        MeinRapport = 10,
        AdminEinstellungen = 11,
        DashboardKonfiguration = 12,
        AbwesenheitKonfiguration = 13,
        Benutzerverwaltung = 14,
        AdminInfo = 15,
        MeinKalender = 16,
        Personen = 17,
        Aktivitäten = 18,
        CalendarSubscriptions = 19,
        Verträge = 20,
        Files = 21,
        SelfDuty = 22,
        PrintMReports = 23,
        SelfAbsence = 24,
        ApprovalAbsence = 25,
        Orchestra = 26,
        Schedules = 27,
        Productions = 28,
        Activities = 29,
        Calendars = 30,
        DutyRoster = 31,
        Persons = 32,
        AdminSettings = 33,
        AdminSettingsDashboard = 34,
        AdminSettingsAbsences = 35,
        AdminSettingsInfo = 36,
        AdminSettingsUsers = 37,
        DashboardUserTiles = 38,
        /// <summary>
        /// The byte base type caps any node added later at 255.
        /// </summary>
        DashboardAdminTiles = 39,
    }
}
