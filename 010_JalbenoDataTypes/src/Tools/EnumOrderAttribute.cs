namespace Jalbeno.DataTypes.Tools;

/// <summary>
/// Says how an enum's members are ordered when listed; with <see cref="EnumOrdering.useCustom"/> by the
/// IEnumComparer whose assembly-qualified type name is <see cref="CustomComparerName"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Enum)]
public class EnumOrderAttribute : Attribute
{
    public EnumOrderAttribute(EnumOrdering comparer)
    {
        this.Comparer = comparer;
    }

    public EnumOrdering Comparer { get; }

    public string CustomComparerName { get; set; }
}
