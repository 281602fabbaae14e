using Jalbeno.DataTypes.Tools;

namespace Jalbeno.DataTypes.Enums;

/// <summary>
/// Übersetzungskategorie der Aktivität in der jeweiligen Produktion.
/// </summary>
[System.ComponentModel.TypeConverter(typeof(LocalizedEnumConverter))]
public enum ActivityTypeCategory : short
{
    /// <summary>
    /// Abwesenheit (an activity that books a person's absence; the tree gives no number for it: chosen here, below the public range)
    /// </summary>
    Absence = 10,
    #region Arbeitsprozesse
    /// <summary>
    /// "Tagesspezifische Meldungen"
    /// </summary>
    DailyTask = 50,
    /// <summary>
    /// "Maßproben" (Kostüm, Maske, ...)
    /// </summary>
    Measure = 60,
    /// <summary>
    /// Vorsingen
    /// </summary>
    Audition = 70,
    /// <summary>
    /// Dienstleistungseinsatz (a deployment of service staff; the tree gives no number for it: chosen here, after Audition)
    /// </summary>
    DeploymentOfServices = 80,
    #endregion
    #region Proben
    /// <summary>
    /// "Soloprobe"
    /// </summary>
    SoloRehearsal = 100,
    #region Technik
    /// <summary>
    /// "Technische Gewerke"
    /// </summary>
    TechnicalJob = 200,
    /// <summary>
    /// "Technische Probe"
    /// </summary>
    TechnicalRehearsal = 400,
    /// <summary>
    /// "Bühnenbildprobe"
    /// </summary>
    BuildingRehearsal = 410,
    /// <summary>
    /// "Technische Einrichtung"
    /// </summary>
    TechnicalSetup = 420,
    #endregion
    /// <summary>
    /// "Sonstige Proben"
    /// </summary>
    MiscRehearsal = 500,
    /// <summary>
    /// "Probe"
    /// </summary>
    Rehearsal = 800,
    /// <summary>
    /// "Probenbeginn"
    /// </summary>
    RehearsalStart = 810,
    /// <summary>
    /// "Probenende"
    /// </summary>
    EndRehearsal = 900,
    /// <summary>
    /// "Generalprobe"
    /// </summary>
    GeneralRehearsal = 910,
    /// <summary>
    /// "Generalprobe (Öffentlich)"
    /// </summary>
    PublicRehearsal = 1300,
    #endregion
    #region Vorstellung
    /// <summary>
    /// "Einführungsmatinee"
    /// </summary>
    Intro = 1410,
    /// <summary>
    /// "Matinee"
    /// </summary>
    Matinee = 1420,
    /// <summary>
    /// "Sonstige Veranstaltung"
    /// </summary>
    MiscPublicEvent = 1900,
    /// <summary>
    /// "Vorstellung"
    /// </summary>
    Performance = 2000,
    /// <summary>
    /// "Premiere"
    /// </summary>
    Premiere = 2010,
    /// <summary>
    /// "Wiederaufnahme"
    /// </summary>
    RevivalPerformance = 2020,
    #endregion
}
