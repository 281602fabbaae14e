using System.Collections.Generic;

using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso.PersBedarf;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

#nullable disable

namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// Service behind casting people into roles of activities; checks, creation, deletion and saving
  /// of casts go through here so the same rules apply everywhere.
  /// </summary>
  public interface ICastService
  {
    /// <summary>
    /// Wraps each cast and its messages in a check object; the text shown for an item comes from
    /// itemTextFunc, so callers decide how a cast is labelled.
    /// </summary>
    IEnumerable<ICheckObjects> GetCheckObjects(Dictionary<ts_DataCast, IList<Message>> casts, System.Func<ts_DataCast, string> itemTextFunc);
    /// <summary>
    /// Overload for a cast that replaces another: each key maps to the cast it pairs with and its
    /// messages, and oldPerson is the person being replaced.
    /// </summary>
    IEnumerable<ICheckObjects> GetCheckObjects(Dictionary<ts_DataCast, System.Tuple<ts_DataCast, IList<Message>>> casts, System.Func<ts_DataCast, string> itemTextFunc, ts_DataPerson oldPerson);
    /// <summary>
    /// Builds one check object for a dialog; isChecked sets its initial tick state.
    /// </summary>
    CheckObject<ts_DataCast> CreateNewCheckObject(ts_DataCast cast, bool withCountDownActivityDescription, bool isChecked);

    /// <summary>
    /// Never returns null; start and end may be null, and the optional arguments stay unset when
    /// not given.
    /// </summary>
    [NotNull]
    ts_DataCast CreateNewCast([NotNull] ts_DataActivity activity, [NotNull] ts_DataRole role, [NotNull] ts_DataPerson person, int pos, System.DateTime? start, System.DateTime? end, [CanBeNull] ts_DataContract contract = null, double? shiftCount = null, bool? isLocked = null);

    /// <summary>
    /// Overload without person or times, for a role slot still to be filled.
    /// </summary>
    ts_DataCast CreateNewCast([NotNull] ts_DataActivity activity, [NotNull] ts_DataRole role);

    /// <summary>
    ///   Prüft, ob die Person im basicCast aufgrund von eingegebenen Head of Department Locks gesperrt ist
    /// </summary>
    bool IsPersonLockedByBasicCast([NotNull] ts_DataCast cast);

    /// <summary>
    ///   Prüft, ob die Person aufgrund von Head of Department Locks für die angegebene Rolle gesperrt ist.
    /// </summary>
    bool IsPersonLockedInRole([NotNull] ts_DataRole role, [NotNull] ts_DataPerson person, [NotNull] ts_DataActivity activity);

    /// <summary>
    /// Copies a cast onto another activity; the source cast is only read.
    /// </summary>
    ts_DataCast CopyCastInActivity([NotNull] ts_DataCast copyFrom, [NotNull] ts_DataActivity toActivity);

    /// <summary>
    ///   Returns a Map of all casts with the fitting Messages, which has to be resolved befor saving the casts.
    /// </summary>
    /// <param name="casts"></param>
    /// <param name="activitiesInTimeRange">Should only manual set if the caller checking a lot of casts else currencies will be look up for every cast. </param>
    /// <param name="isWarning"></param>
    /// <param name="checkSameActivity"></param>
    /// <returns></returns>
    Dictionary<ts_DataCast, IList<Message>> GetUnsavableCasts(IEnumerable<ts_DataCast> casts, [CanBeNull] IList<ts_DataActivity> activitiesInTimeRange, bool isWarning, bool checkSameActivity);

    /// <summary>
    ///   Returns a Map of all casts with the fitting Messages, which has to be resolved befor saving the casts.
    ///   The method argument contracts are included when checking for WorkAreas. Like this the caller does not have to save
    ///   the casts if he wants to know if a save is possible and the contract times are the same as the casts time
    /// </summary>
    /// <param name="casts"></param>
    /// <param name="castInTimeRange"></param>
    /// <param name="statusInTimeRange"></param>
    /// <param name="isWarning"></param>
    /// <param name="checkSameActivity"></param>
    /// <returns></returns>
    Dictionary<ts_DataCast, IList<Message>> GetUnsavableCasts(IList<ts_DataCast> casts, IList<ts_DataCast> castInTimeRange, IList<ts_DataPersStatus> statusInTimeRange, bool isWarning, bool checkSameActivity);

    /// <summary>
    ///   Löscht den Einsatz und legt eine entsprechende Historie an.
    /// </summary>
    /// <param name="cast">Der zu löschende Einsatz</param>
    /// <param name="historyNote">Historien Zusatz</param>
    /// <returns>Wehter der einsatz, der mit der aktivity des Einsatz verknüpft ist, wieder geöffnet sein muss.</returns>
    bool DeleteCast(ts_DataCast cast, string historyNote = null);

    /// <summary>
    ///   Löscht die Einsätze, prüft aber zuvor beidem Löschen, ob, die löschung möglich ist oder ob der Einsatz gesperrt ist.
    /// </summary>
    /// <param name="castList"></param>
    /// <param name="historyNote"></param>
    /// <param name="defaultChecked">
    ///   Die Standart CheckState im Dialog für mögliche Fehlmeldungen: Wenn Radiowert nicht gesetzt, wird innerhalb der
    ///   Methode, Werte je nach Anzahl der zu löschenden Einsätze gesetzt
    /// </param>
    /// <param name="allFromTheSameActivityShowPersonName"></param>
    /// <returns>Liste von nicht gelöschten Einsätzen und deren Meldungen</returns>
    IList<ICheckObjects> DeleteCast(IList<ts_DataCast> castList, string historyNote = null, bool? defaultChecked = null, bool allFromTheSameActivityShowPersonName = false);

    /// <summary>
    /// Applies one cast change and saves it in the same call.
    /// </summary>
    void ChangeAndSaveCast(ICastChange castChange);

    /// <summary>
    /// Discards a cast created but not saved.
    /// </summary>
    void Cancel(ts_DataCast newCast);

    /// <summary>
    /// Cast status used for orchestra casts when the scheduler has restricted rights.
    /// </summary>
    ts_DataCastStatus GetOrchestraCastStatusForRestrictedScheduler();

    /// <summary>
    /// Cast status used for orchestra casts by a scheduler without that restriction.
    /// </summary>
    ts_DataCastStatus GetOrchestraCastStatusForScheduler();

    /// <summary>
    /// Shift count of the given casts, limited to one department.
    /// </summary>
    double GetShiftCount(IEnumerable<ts_DataCast> castList, Jalbeno.DataClasses.Perso.ts_DataDepartment department);

    /// <summary>
    ///   prüft ob eine limitierte Besetzung erlaubt ist, und prüft ob die richtige Anzahl vorhanden ist.
    /// </summary>
    /// <returns>
    ///   gibt true, wenn eine Limitierte Besetzung erlaubt ist und diese auch stimmt, oder wenn gar keine Besetzung vorhanden ist, oder
    ///   wenn nicht limitiert wird.
    /// </returns>
    bool CheckContractedAndRealPerformanceCount(ts_DataPerson person, System.DateTime date, ts_DataRole role, out int limit, out int countPerformances);

    /// <summary>
    /// Roles of the activity that are filled automatically.
    /// </summary>
    IList<ts_DataRole> GetAutoCastRolesOfActivity(ts_DataActivity activity);
    /// <summary>
    /// Whether the role is cast automatically for this activity type.
    /// </summary>
    bool IsRoleAutoCastedInActivity([NotNull] ts_DataRole role, [NotNull] ts_DataActivityType type);

    /// <summary>
    /// Whether the role must be cast for this activity type.
    /// </summary>
    bool IsRoleMandatoryActivityType([NotNull] ts_DataRole role, [NotNull] ts_DataActivityType type);

    /// <summary>
    ///   Prüft, ob sich Einsätze überschneiden
    /// </summary>
    /// <param name="cast"></param>
    /// <param name="castOver"></param>
    /// <returns>Message</returns>
    Message? CheckCastOverlapping(ts_DataCast cast, ts_DataCast castOver, bool isWarning, bool checkSameActivity, OverlappingCheckTypes checkRestPeriods = OverlappingCheckTypes.DirectOverlapping);

    /// <summary>
    ///   Erstellt aus vorhandenen Bedarfen Einsätze
    /// </summary>
    /// <param name="activity"></param>
    /// <param name="countDown"></param>
    /// <returns></returns>
    List<ts_DataCast> AddCastByCountDown([NotNull] ts_DataActivity activity, [NotNull] ts_DataCountDown countDown);

    /// <summary>
    /// Whether the contract earns a qualification bonus for this role.
    /// </summary>
    bool WinsQualificationBonus([NotNull] ts_DataRole role, [NotNull] ts_DataContract contract);

    /// <summary>
    /// Finds casts affected by the given changes, each with the messages it raises.
    /// </summary>
    Dictionary<CastChange, IList<Message>> GetDependingCasts(IList<ICastChange> castList);
  }
}
