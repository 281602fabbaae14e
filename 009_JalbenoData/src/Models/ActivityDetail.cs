using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// One-to-one extension of an activity, keyed by ActivityId itself rather than by its own
/// identifier.
/// </summary>
public class ActivityDetail
{
    /// <summary>
    /// projected number of visitors (Besucher)
    /// </summary>
    public short? ProjectedVisitors { get; set; }

    /// <summary>
    /// actual number of visitors (Besucher)
    /// </summary>
    public short? ActualVisitors { get; set; }

    /// <summary>
    /// projected income (Einnahmen-Schätzung)
    /// </summary>
    public decimal? ProjectedIncome { get; set; }

    /// <summary>
    /// actual income (Einnahmen-Ist)
    /// </summary>
    public decimal? ActualIncome { get; set; }

    /// <summary>
    /// unique row identifier & also foreign key referencing tblActivity.ActivityId
    /// </summary>
    public int ActivityId { get; set; }

    /// <summary>
    /// in external systems like a source system this field can hold a number to identify the corresponding activity
    /// </summary>
    public string? ExternalAcitivityId { get; set; }

    /// <summary>
    /// DateOnly with no time part; a sale start carries the day only.
    /// </summary>
    public DateOnly? SaleStartDate { get; set; }

    public int? SaleStateId { get; set; }

    /// <summary>
    /// used to display custom notes to the price in the caleido public website
    /// </summary>
    public string? PriceNote { get; set; }

    /// <summary>
    /// English counterpart of PriceNote; the two are stored independently and neither falls back to
    /// the other here.
    /// </summary>
    public string? PriceNoteEn { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int? Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int? Uc { get; set; }

    /// <summary>
    /// date and time when the activity is published in the web
    /// </summary>
    public DateOnly? PublishInWebFrom { get; set; }

    /// <summary>
    /// Best and worst case sit beside ProjectedIncome and ActualIncome as separate nullable values;
    /// nothing here ties them to each other.
    /// </summary>
    public decimal? IncomeBestCase { get; set; }

    public decimal? IncomeWorstCase { get; set; }

    public string? PublicChangeNote { get; set; }

    /// <summary>
    /// used to save a SpecialSeatingPlanId. This special SeatingPlanId will not be changed automatically (with creating or saving a script or a activity)
    /// </summary>
    public int? SpecialSeatingPlanId { get; set; }

    /// <summary>
    /// a tour ID that can be associated with an activity. This Tour can be defined for an Activity or a Tour activity.
    /// </summary>
    public int? TourId { get; set; }

    /// <summary>
    /// contains ldiff-text over different changes in fields (were they relevant). After a save the data will be overwritten and will be transferred/appended into the activity history
    /// </summary>
    public string? FieldChangeHistory { get; set; }

    /// <summary>
    /// the projected income is shown with a question mark in the activity detail expander in case that this field here is set to true
    /// </summary>
    public bool IncomeActualIsTemporary { get; set; }

    public string? BudgetNote { get; set; }

    /// <summary>
    /// represents the number of seats including ancillary seats, available for the performance in the hall.
    /// </summary>
    public short? NumberOfSeats { get; set; }

    public int? PriceCategoryId { get; set; }

    public int? BudgetItemId { get; set; }

    public int? CostUnitId { get; set; }

    /// <summary>
    /// Required navigation: a detail row cannot exist without its activity.
    /// </summary>
    public virtual Activity Activity { get; set; } = null!;

    public virtual BudgetItem? BudgetItem { get; set; }

    public virtual CostUnit? CostUnit { get; set; }

    public virtual PriceCategory? PriceCategory { get; set; }

    public virtual SaleState? SaleState { get; set; }

    public virtual SeatingPlan? SpecialSeatingPlan { get; set; }

    public virtual Tour? Tour { get; set; }
}
