using System.Collections.Generic;
using System.Windows.Forms;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// UI layer over ICastService; the methods show dialogs and return what the user chose or saved.
  /// </summary>
  public interface ICastViewService
  {
    /// <summary>
    ///   Opens a new Cast for a single person, activity and role
    /// </summary>
    /// <param name="cast">An new Cast-Object</param>
    /// <returns>If the user will save the cast true will be return otherwise false</returns>
    bool OpenCastDetailsDialog([NotNull] ts_DataCast cast);

    /// <summary>
    /// Edits several casts of one activity for one person; true when the user saved.
    /// </summary>
    bool OpenCastListDetailsDialog([NotNull] IList<ts_DataCast> castList, [NotNull] ts_DataActivity activity, ts_DataPerson person);

    /// <summary>
    /// Same dialog grouped by role instead of by person.
    /// </summary>
    bool OpenCastListDetailsDialog([NotNull] IList<ts_DataCast> castList, [NotNull] ts_DataActivity activity, ts_DataRole role);

    /// <summary>
    /// The service that does the work behind these dialogs.
    /// </summary>
    ICastService CastService { get; }

    /// <summary>
    /// The result tells whether the user picked a role or cancelled.
    /// </summary>
    OperationResult<ts_DataRole> ShowRoleSelector(IEnumerable<ts_DataRole> roles);

    /// <summary>
    /// Offers the basic cast of the activity within the period; multiSelect allows choosing more
    /// than one.
    /// </summary>
    OperationResult<IEnumerable<CastInfo>> ShowCastDialog(IEnumerable<ts_DataBasicCast> basiccast, ts_DataActivity activity, Zeitraum period, bool multiSelect);

    /// <summary>
    /// Offers a prepared list of possible casts under the given caption.
    /// </summary>
    OperationResult<IEnumerable<CastInfo>> ShowCastDialog(IEnumerable<CastInfo> possiblecast, string caption, bool multiSelect);

    /// <summary>
    /// Lets the user pick which of the given casts to delete and returns the chosen ones.
    /// </summary>
    IEnumerable<ts_DataCast> ShowDeleteCastDialog(IEnumerable<ts_DataCast> cast, string caption);

    /// <summary>
    /// Shows the messages of casts that could not be deleted.
    /// </summary>
    OperationResult ShowDeleteCastMessages(IList<ICheckObjects> checkso, object caption = null);

    /// <summary>
    /// Deletes after confirmation; the result holds the casts affected.
    /// </summary>
    OperationResult<IEnumerable<ts_DataCast>> DeleteCast([NotNull] IList<ts_DataCast> cast, string caption = null);

    /// <summary>
    /// Same as DeleteCast, but with the activity as the context of the confirmation.
    /// </summary>
    OperationResult<IEnumerable<ts_DataCast>> DeleteCastByActivity([NotNull] IList<ts_DataCast> cast, ts_DataActivity activity);

    /// <summary>
    ///   Zeigt den Dialog zum bestätigen des Speicherns von Einsätzen an.
    /// </summary>
    /// <param name="castList">Liste der zu speichernden Einsätze</param>
    /// <param name="activity">die Aktivität, bei der ggf. die öffentlichen Belegungen geändert werden.</param>
    /// <returns></returns>
    IList<ts_DataCast> ValidateAndSaveByActivity(IList<CastChange> castList, ts_DataActivity activity);

    /// <summary>
    ///   Zeigt den Dialog zum bestätigen des Speicherns von Einsätzen an.
    /// </summary>
    /// <param name="castList">Liste der zu speichernden Einsätze</param>
    /// <param name="role">die Rolle, bei der ggf. die öffentlichen Belegungen geändert werden.</param>
    /// <returns></returns>
    IList<ts_DataCast> ValidateAndSaveByRole(IList<CastChange> castList, ts_DataRole role);

    /// <summary>
    ///   Zeigt den Dialog zum bestätigen des Speicherns von Einsätzen an.
    /// </summary>
    /// <param name="castList">Liste der zu speichernden Einsätze</param>
    /// <param name="production">die Produktion, bei der ggf. die öffentlichen Belegungen geändert werden.</param>
    /// <returns></returns>
    IList<ts_DataCast> ValidateAndSaveByProduction(IList<CastChange> castList, ts_DataProduction production);

    /// <summary>
    /// Version without a grouping object; description is the text shown in the confirmation.
    /// </summary>
    IList<ts_DataCast> ValidateAndSave([NotNull] IList<CastChange> castList, string description);

    /// <summary>
    /// Fills in automatic casts for the chosen activity types and role groups.
    /// </summary>
    void CompleteAutoCast(IList<ts_DataActivityType> categories, IList<ts_DataRoleType> roleGroups);

    /// <summary>
    ///   casts die Rollen neu für einen bestimmten Zeitraum
    ///   Vorbedinung:
    ///   1. Bereite die Daten vor
    ///   2. Bereite das Progressbar
    /// </summary>
    /// <param name="period">Datumsbereich des Neubesetzung soll statfinden</param>
    void CastRole(DatePeriod period, ts_DataRole role, bool overwrite);

    /// <summary>
    /// Opens the cast dialog of an activity, limited to the given role type categories.
    /// </summary>
    DialogResult ShowActivityCastDialog(ts_DataActivity activity, ts_Module module, HashSet<RoleTypeCategory> area);

    /// <summary>
    /// Casts one person into a role; a null showOverlappingCastMessage leaves it to the
    /// implementation whether overlaps are reported.
    /// </summary>
    OperationResult SetCast(
      ts_DataActivity activity,
      ts_DataRole role,
      ts_DataPerson person,
      int pos,
      System.DateTime? start,
      System.DateTime? end,
      [CanBeNull] ts_DataContract contract,
      [CanBeNull] bool? showOverlappingCastMessage
    );
  }
}
