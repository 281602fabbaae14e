/*
 * Byte-backed identifiers for navigation tree nodes, numbered consecutively from 0 to 18 with one
 * member per value. Every value is written out explicitly, so reordering the members leaves their
 * numbers unchanged. Renumbering a member, however, changes the byte that its name maps to.
 */
namespace Jalbeno.AppServer.Navigation
{
    public enum eNavigationTreeNodeId:byte
    {
        Dashboard                       = 0,
        Arbeitszeiten                   = 1,
        Abwesenheiten                   = 2,
        Anträge                         = 3,
        Orchester                       = 4,
        Pläne                           = 5,
        Produktionen                    = 6,
        Webkalender                     = 7,
        Dienstpläne                     = 8,
        MeinRapport                     = 9,
        AdminEinstellungen              = 10,
        DashboardKonfiguration          = 11,
        AbwesenheitKonfiguration        = 12,
        Benutzerverwaltung              = 13,
        AdminInfo                       = 14,
        MeinKalender                    = 15,
        Personen                        = 16,
        Aktivitäten                     = 17,
        CalendarSubscriptions           = 18
    }
}
