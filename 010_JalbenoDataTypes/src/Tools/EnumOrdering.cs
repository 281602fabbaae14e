namespace Jalbeno.DataTypes.Tools;

/// <summary>
/// How the members of an enum are ordered when listed (see <see cref="EnumOrderAttribute"/>).
/// </summary>
public enum EnumOrdering
{
    /// <summary>By the comparer named in <see cref="EnumOrderAttribute.CustomComparerName"/>.</summary>
    useCustom
}
