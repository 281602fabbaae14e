namespace Jalbeno.DataClasses
{
    /// <summary>The module an owner group belongs to (OwnerGroups.Modul).</summary>
    public enum ts_Module : short
    {
        None = 0,
        Dispo = 1,
        /// <summary>The scheduling module under the names the export versions (012) use.</summary>
        Theaterdisposition = Dispo,
        /// <summary>The artistic staff (casts, fees) are planned in the scheduling module.</summary>
        Artistic = Dispo,
        DISPO = Dispo,
        Production = Dispo,
        Bestand = Dispo,
        /// <summary>The cast planning under the scheduling module.</summary>
        Cast = Dispo,
        /// <summary>The performance and rehearsal casts the daily schedule templates print, under the scheduling module.</summary>
        Performance = Dispo,
        Rehearsal = Dispo,
        Personal = 2,
        /// <summary>Absences (vacation, illness) are kept in the personnel module.</summary>
        Vacation = Personal,
        Staff = Personal,
        /// <summary>The personnel module under the name fee reports use.</summary>
        Department = Personal,
        Dienstplan = 3,
        /// <summary>The technical jobs (Teiltechniken) are planned in the duty roster module.</summary>
        Outdoor = Dienstplan,
        /// <summary>The duty roster module (Jalbeno.Perso: rosters, time accounts) under its other names.</summary>
        Perso = Dienstplan,
        Duty = Dienstplan,
        Plan = Dienstplan,
        /// <summary>The personnel scheduling module (duty rosters) under the name the duty roster services use.</summary>
        modPersonal = Dienstplan,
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
