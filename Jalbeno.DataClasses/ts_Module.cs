namespace Jalbeno.DataClasses
{
    /// <summary>The module an owner group belongs to (OwnerGroups.Modul).</summary>
    public enum ts_Module : short
    {
        None = 0,
        Dispo = 1,
        Personal = 2,
        Dienstplan = 3,
        /// <summary>The duty roster module (Jalbeno.Perso: rosters, time accounts) under its other names.</summary>
        Perso = Dienstplan,
        Duty = Dienstplan,
        Plan = Dienstplan,
        OrchesterMitHrTimePlan = 4,
        Kostuem = 5,
        Maske = 6,
        Praesentation = 7,
        Spväd = 8,
        TS_Modul_Aktion = 9,
        UndefinedModule = 99,
        /// <summary>Master data shown in the web client's master-data pages.</summary>
        PlzMaster = 10,
    }
}
