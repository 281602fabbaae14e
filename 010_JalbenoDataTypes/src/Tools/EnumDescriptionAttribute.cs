namespace Jalbeno.DataTypes.Tools;

/// <summary>
/// The text an enum member is shown and parsed by through <see cref="EnumDescriptionConverter"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumDescriptionAttribute : Attribute
{
    public EnumDescriptionAttribute(string description)
    {
        this.Description = description;
    }

    public string Description { get; }
}
