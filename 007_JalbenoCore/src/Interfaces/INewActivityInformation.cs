using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Interface welches die Informationen zum ts_DataActivity abholt.
/// </summary>
public interface INewActivityInformation
{
    /// <summary>
    /// Gets or sets the start time.
    /// </summary>
    /// <value>The start time.</value>
    TimeSpan StartTime { get; set; }

    /// <summary>
    /// Gets or sets the end time.
    /// </summary>
    /// <value>The end time.</value>
    TimeSpan EndTime { get; set; }

    /// <summary>
    /// Gets or sets the stage.
    /// </summary>
    /// <value>The stage.</value>
    [CanBeNull]
    ts_DataLocation Stage { get; set; }

    /// <summary>
    /// Gets or sets the production.
    /// </summary>
    /// <value>The production.</value>
    [CanBeNull]
    ts_DataProduction Production { get; set; }

    /// <summary>
    /// Gets or sets the date.
    /// </summary>
    /// <value>The date.</value>
    DateTime Date { get; set; }

    /// <summary>
    /// Gets the season.
    /// </summary>
    /// <value>The season.</value>
    ts_DataSeason Season { get; }

    /// <summary>
    /// Gets or sets the activity statu.
    /// </summary>
    /// <value>The activity statu.</value>
    ts_DataActivityStatus ActivityStatus { get; set; }

    /// <summary>
    /// Gets or sets the type of the activity.
    /// </summary>
    /// <value>The type of the activity.</value>
    [CanBeNull]
    ts_DataActivityType ActivityType { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [print start].
    /// </summary>
    /// <value><c>true</c> if [print start]; otherwise, <c>false</c>.</value>
    bool PrintStart { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [print end].
    /// </summary>
    /// <value><c>true</c> if [print end]; otherwise, <c>false</c>.</value>
    bool PrintEnd { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is morning.
    /// </summary>
    /// <value><c>true</c> if this instance is morning; otherwise, <c>false</c>.</value>
    bool? IsMorning { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is private.
    /// </summary>
    /// <value><c>true</c> if this instance is private; otherwise, <c>false</c>.</value>
    bool? IsPrivate { get; set; }

    /// <summary>
    /// Gets or sets the note.
    /// </summary>
    /// <value>The note.</value>
    string Note { get; set; }

    /// <summary>
    /// Gets or sets the technical note.
    /// </summary>
    /// <value>The technical note.</value>
    string TechnicalNote { get; set; }

    /// <summary>
    /// Gets or sets the long note.
    /// </summary>
    /// <value>The long note.</value>
    string LongNote { get; set; }

    /// <summary>
    /// Holt oder setzt eine Fassung die als Ziel für den Eintrag dient.
    /// Dieser Wert kommt aus der Zuordnung des SZ-/KZ-/PZ- Eintrags.
    /// </summary>
    /// <value>The activity target variant.</value>
    [CanBeNull]
    ts_DataVariant ActivityTargetVariant { get; set; }
}
