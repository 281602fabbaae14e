using System.Collections.Generic;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.PersBedarf;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// Manages staffing templates and technical jobs, including the user's rights over them.
  /// </summary>
  public interface ICountDownManager
  {
    /// <summary>
    /// addPerformanceRow also adds a row for performances.
    /// </summary>
    IList<ts_DataCountDown> GetCountDowns([NotNull] ts_DataProduction production, [NotNull] ts_DataCountDownType countDownType, bool addPerformanceRow);
    /// <summary>
    /// Copies the jobs of source into target.
    /// </summary>
    OperationResult CopyJobs(ts_DataCountDown target, ts_DataCountDown source);
    /// <summary>
    /// Copies a template; the result reports failure.
    /// </summary>
    OperationResult<ts_DataCountDown> CreateCopy([NotNull] ts_DataCountDown source);
    /// <summary>
    /// Deletes a template; true on success.
    /// </summary>
    bool DeleteCountDown([NotNull] ts_DataCountDown cd);
    /// <summary>
    /// Rights checks for the current user.
    /// </summary>
    bool CurrentUserCanWriteCountDowns();
    bool CurrentUserCanApplyCountDowns();
    bool CurrentUserCanEditJobs();

    /// <summary>
    /// Holt Vorlagen für Teiltechnikenbedarfe
    /// </summary>
    /// <param name="activity">Aktivität, für die die Vorlagen geholt werden</param>
    /// <param name="owner">Besitzer des Vorlagen</param>
    /// <returns></returns>
    IEnumerable<ts_DataRole> GetTechnicalRolesTemplates([NotNull] ts_DataActivity activity, ts_DataOwnerGroup owner = null);

    /// <summary>
    /// Fügt die übergebenen Teiltechnikenbedarfe (Vorlagen) zur Aktivität hinzu
    /// </summary>
    /// <param name="activity">Aktivität, zu der die Jobs hinzugefügt werden.</param>
    /// <param name="duties">Die zu kopierenden Jobs in Form von DutyDay, die nur vom Typ Job sein dürfen</param>
    /// <param name="owner">Der Besitzer, der für die Jobs gesetzt werden soll</param>
    /// <returns></returns>
    bool AddTechnicalJobs([NotNull] ts_DataActivity activity, IList<DutyDay> duties = null, ts_DataOwnerGroup owner = null);
    /// <summary>
    /// Creates the activities a template needs; forMocking produces them without effect.
    /// </summary>
    IList<ts_DataActivity> CreateCountdownActivities([NotNull] ts_DataActivity activity, [NotNull] ts_DataCountDownType countDownType, bool onlyAutoCreate, bool forMocking);
    /// <summary>
    /// Lists the activities that could be created, without creating them.
    /// </summary>
    IList<ts_DataActivity> GetPossibleCountdownActivities([NotNull] ts_DataActivity activity, [NotNull] ts_DataCountDownType countDownType, bool onlyAutoCreate);

    /// <summary>
    /// Prüft, ob der aktuelle Benutzer Teiltechniken bearbeiten darf.
    /// </summary>
    /// <param name="jobOwner">Optional: Der Besitzer, der geprüft wird; andernfalls wird der Besitzer der geladenen Daten geprüft.</param>
    /// <returns>true wenn das Recht zum Bearbeiten vorhanden ist.</returns>
    bool CurrentUserCanEditJob(ts_DataOwnerGroup jobOwner);
    /// <summary>
    /// Right to write templates for this activity type.
    /// </summary>
    bool CurrentUserCanWriteCountDown(ts_DataActivityType activityType);
    /// <summary>
    /// Creates a new job for the template.
    /// </summary>
    ts_DataRole CreateNewJob(ts_DataCountDown countDown);
    /// <summary>
    /// The activity type may be null.
    /// </summary>
    ts_DataCountDown CreateNewCountDown(ts_DataProduction production, ts_DataCountDownType countDownType, [CanBeNull] ts_DataActivityType activityType);
    /// <summary>
    /// Copies all templates of one production and type to another.
    /// </summary>
    OperationResult<IList<ts_DataCountDown>> CopyCountdowns(ts_DataProduction sourceProduction, ts_DataCountDownType sourceCountDownType, ts_DataProduction targetProduction, ts_DataCountDownType targetCountDownType);
    /// <summary>
    /// Copies the performance jobs between productions.
    /// </summary>
    OperationResult CopyPerformanceJobs(ts_DataProduction sourceProduction, ts_DataProduction targetProduction);
    /// <summary>
    /// Copies a job.
    /// </summary>
    ts_DataRole CreateCopy([NotNull] ts_DataRole job);

    /// <summary>
    /// Owner set on new jobs; may be null.
    /// </summary>
    [CanBeNull]
    ts_DataOwnerGroup DefaultNewJobOwner { get; }
    /// <summary>
    /// Creates a job used for daily duties.
    /// </summary>
    ts_DataRole CreateNewDailyJob();
    /// <summary>
    /// Templates independent of a production; the activity type may be null.
    /// </summary>
    IList<ts_DataCountDown> GetCountDowns([CanBeNull] ts_DataActivityType activityType, ts_DataCountDownType countDownType, bool addPerformanceRow);
    /// <summary>
    /// Template changes that affect the activity.
    /// </summary>
    IList<ICountDownChange> GetCountDownChanges(ts_DataActivity activity);
  }
}
