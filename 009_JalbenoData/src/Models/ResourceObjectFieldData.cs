/*
 * Stores the value of one resource object field for one resource object as a nullable string,
 * tagged with an optional Type.
 */
namespace Jalbeno.Data.Models;

public partial class ResourceObjectFieldData
{
    /// <summary>
    /// auto generated primary key
    /// </summary>
    public int ResourceObjectFieldDataId { get; set; }

    public int ResourceObjectId { get; set; }

    public int ResourceObjectFieldId { get; set; }

    /// <summary>
    /// The value is kept as text whatever the field holds, so readers must parse it themselves.
    /// </summary>
    public string? Value { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    /// <summary>
    /// could be: Object, Money
    /// </summary>
    public string? Type { get; set; }

    public virtual ResourceObject ResourceObject { get; set; } = null!;

    public virtual ResourceObjectField ResourceObjectField { get; set; } = null!;
}
