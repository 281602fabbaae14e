using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Interface definiert anmelden für ein Plan Berechtigung.
/// </summary>
[PublicAPI]
public interface IPlanPermissionsSettingsService
{
    /// <summary>
    /// Gibt eine Liste mit Berechtigungseinstellungen anhand eines (optional)Templates und Benutzern zurück.
    /// </summary>
    /// <param name="plan">Optionales Templates zum aufklappen.</param>
    /// <param name="userGroups">Optionale Benutzergruppen</param>
    /// <returns>Gibt eine Liste zurück</returns>
    [NotNull]
    IList<ts_DataPlanLayoutPermission> GetPlanPermissionSettings([CanBeNull] ts_DataPlanLayout plan, [CanBeNull] IEnumerable<ts_DataUser> userGroups);

    /// <summary>
    /// Gibt einen neu angelegten ts_DataPlanLayoutPermission zurück
    /// </summary>
    /// <param name="plan">Plan</param>
    /// <param name="userGroup">Benutzergruppe</param>
    /// <returns>Gibt null / ts_DataPlanLayoutPermission zurück</returns>
    ts_DataPlanLayoutPermission? GetNewPlanPermissionSettings([CanBeNull] ts_DataPlanLayout plan, [CanBeNull] ts_DataUser userGroup);

    /// <summary>
    /// Gibt zurück, ob das Zeitraum valide ist
    /// </summary>
    /// <param name="setting">ts_DataPlanLayoutPermission</param>
    /// <returns>Gibt ein Wert zurück</returns>
    OperationResult CheckPlanPermissionSetting([NotNull] ts_DataPlanLayoutPermission setting);

    /// <summary>
    /// Gibt zurück welche PlanPermission ein User besitzt
    /// </summary>
    /// <param name="user">User</param>
    /// <param name="schedule">ts_DataPlanLayout</param>
    /// <param name="period">Zeitraum</param>
    /// <returns>Gibt den booleschen Wert zurück.</returns>
    bool IsUserAllowedToOutputSchedule([CanBeNull] ts_DataUser? user, [NotNull] ts_DataPlanLayout schedule, Zeitraum period);

    /// <summary>
    /// ermittelt das früheste Datum das für den User sichtbar sein kann
    /// </summary>
    /// <param name="user">Die Anmeldung</param>
    /// <param name="schedule">der ausgewählte Schedule</param>
    /// <returns>Frühestes Datum das angezeigt werden soll.</returns>
    DateTime? GetEarliestHistorySinceDate([NotNull] ts_DataUser user, [NotNull] ts_DataPlanLayout schedule);

    /// <summary>
    /// Gibt alle Permissions für den User zurück.
    /// </summary>
    /// <param name="user">Die Anmeldung.</param>
    /// <returns>Gibt die Liste mit Berechtigungen zurück.</returns>
    [NotNull]
    IEnumerable<ts_DataPlanLayoutPermission> GetPlanPermissionsForUser([NotNull] ts_DataUser user);

    /// <summary>
    /// Gibt zurück ob der User den Plan irgendwie bearbeiten darf.
    /// Setzt allerdings voraus dass der User den Plan zumindest sehen darf.
    /// </summary>
    /// <param name="user">Die Anmeldung.</param>
    /// <param name="group">Die Gruppe.</param>
    /// <returns>Gibt zurück ob der User den Plan bearbeiten darf.</returns>
    bool IsUserAllowedToEditPlan([NotNull] ts_DataUser user, [NotNull] ts_DataOwnerGroup group);

    /// <summary>
    /// Gibt zurück ob der User die Berechtigungen des Plans sehen darf.
    /// </summary>
    /// <param name="user">Die Anmeldung.</param>
    /// <param name="group">Die Gruppe.</param>
    /// <returns>Gibt zurück ob der User die Berechtigungen des Plans sehen darf.</returns>
    bool IsUserAllowedToSeePlanPermissions([NotNull] ts_DataUser user, [NotNull] ts_DataOwnerGroup group);

    /// <summary>
    /// Gibt zurück ob der User die Berechtigungen des Plans bearbeiten darf.
    /// </summary>
    /// <param name="user">Die Anmeldung.</param>
    /// <param name="group">Die Gruppe.</param>
    /// <returns>Gibt zurück ob der User die Berechtigungen des Plans bearbeiten darf.</returns>
    bool IsUserAllowedToEditPlanPermissions([NotNull] ts_DataUser user, [NotNull] ts_DataOwnerGroup group);
}
