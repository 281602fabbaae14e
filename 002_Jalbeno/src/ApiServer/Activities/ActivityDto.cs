/*
 * Describes one activity as a row of a paginated virtual table: its date, optional time period,
 * production title, location, activity type, notes, optional status and a list of fields.
 */
using Jalbeno.ApiServer.Pagination;
using Jalbeno.ApiServer.Productions;

namespace Jalbeno.ApiServer.Activities;

public class ActivityDto : IVirtualTableRow
{
    public int Id { get; set; }

    public DateOnly Date { get; set; }

    public TimePeriod? TimePeriod { get; set; }

    public ProductionTitle Title { get; set; }

    public string? Location { get; set; }

    public string? LocationShort { get; set; }

    public ActivityTypeDto ActivityType { get; set; }

    public int? RehearseNumber { get; set; }

    public string? ArtisticNote { get; set; }

    public string? TechnicalNote { get; set; }

    public StatusDto? Status { get; set; }

    /// <summary>
    /// Entries use ActivityFieldDto, which has the same shape as a production field.
    /// </summary>
    public List<ActivityFieldDto> ActivityFields { get; set; }
}
