/*
 * Row type for production tables: one production's titles, identifier, genre, stage, work,
 * premiere date and inactive flag, plus its extra field values, shaped as an IVirtualTableRow.
 */
using Jalbeno.ApiServer.Pagination;
using Jalbeno.Data;

namespace Jalbeno.ApiServer.Productions;

public class ProductionDto : IVirtualTableRow
{
    public int Id { get; set; }

    public string? Title { get; set; }

    public string? OriginalTitle { get; set; }

    public string? Identifier { get; set; }

    public string? Genre { get; set; }

    public bool IsInactiv { get; set; }
    /// <summary>
    /// Null when the production has no premiere date.
    /// </summary>
    public DateOnly? Premiere { get; set; }

    public string? Stage { get; set; }

    public string? Work { get; set; }

    /// <summary>
    /// The setter is internal, so only code in this assembly can assign the field list.
    /// </summary>
    public List<ProductionFieldDto> ProductionFields { get; internal set; }
}
