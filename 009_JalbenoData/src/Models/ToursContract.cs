namespace Jalbeno.Data.Models;

public partial class ToursContract
{
    public int ToursContractsId { get; set; }

    /// <summary>
    /// the tour with which belongs this contract
    /// </summary>
    public int TourId { get; set; }

    public int ContractId { get; set; }

    /// <summary>
    /// determines if costs are assigned to this tour for this contract
    /// </summary>
    public bool GenerateCosts { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    /// <summary>
    /// Contract link without a Sort column. The Contract and Tour navigations are required.
    /// </summary>
    public virtual Contract Contract { get; set; } = null!;

    public virtual Tour Tour { get; set; } = null!;
}
