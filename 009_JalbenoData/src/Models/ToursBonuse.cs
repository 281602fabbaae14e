/*
 * Holds the bonus amounts for one tour on one date, split into time, kilometer, out-of-town,
 * difficulty, attest and standby parts, all optional decimals. It also records start and end
 * date-times, an odometer reading and an optional location.
 */
namespace Jalbeno.Data.Models;

public partial class ToursBonuse
{
    public int Id { get; set; }

    public int TourId { get; set; }

    public DateOnly Date { get; set; }

    public decimal? TimeBonus { get; set; }

    public decimal? KilometerBonus { get; set; }

    public decimal? OutOfTownBonus { get; set; }

    public decimal? DifficultyBonus { get; set; }

    public decimal? AttestBonus { get; set; }

    public decimal? StandbyBonus { get; set; }

    public int? LocationId { get; set; }

    /// <summary>
    /// comma seperated ids of the residence apartments which can impact the out of town bonus
    /// </summary>
    public string? ResidenceApartmentIds { get; set; }

    public DateTime Start { get; set; }

    public DateTime End { get; set; }

    /// <summary>
    /// Odometer is a required decimal, unlike the nullable bonus amounts.
    /// </summary>
    public decimal Odometer { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual Location? Location { get; set; }

    public virtual Tour Tour { get; set; } = null!;
}
