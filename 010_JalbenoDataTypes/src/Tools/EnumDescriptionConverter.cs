/*
 * Both conversion directions look up members through Members and Description. For a value built
 * only from defined members, ConvertFrom splits and matches again the text that Describe writes.
 */
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Jalbeno.DataTypes.Tools;

/// <summary>
/// Converts an enum value to the text of its member's <see cref="EnumDescriptionAttribute"/> (the member name when it has
/// none) and back. A combined [Flags] value becomes the texts of its set members, joined by ", ".
/// </summary>
public class EnumDescriptionConverter : EnumConverter
{
    public EnumDescriptionConverter(Type type) : base(type)
    {
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        // Only string output for a value of this converter's own enum type is handled here; other
        // targets or types go to the base EnumConverter.
        if (destinationType == typeof(string) && value is Enum e && e.GetType() == EnumType)
        {
            return Describe(e);
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (value is string text)
        {
            // Splits on the same ", " that Describe joins with; a description that itself contains
            // ", " would be split apart and then fail the match check below.
            var parts = text.Split(", ");
            // Every part must equal some member's description exactly and case-sensitively;
            // otherwise the text falls through to the base EnumConverter.
            if (parts.All(p => Members().Any(f => Description(f) == p)))
            {
                // ORs together the value of the first member matching each part: parts "A" and "B"
                // with values 1 and 4 give 5.
                long bits = parts.Select(p => Convert.ToInt64(Members().First(f => Description(f) == p).GetValue(null))).Aggregate(0L, (a, b) => a | b);
                return Enum.ToObject(EnumType, bits);
            }
        }

        return base.ConvertFrom(context, culture, value);
    }

    private string Describe(Enum value)
    {
        // When two members share one value, the first field that GetFields returns wins.
        var exact = Members().FirstOrDefault(f => f.GetValue(null).Equals(value));
        if (exact != null || !EnumType.IsDefined(typeof(FlagsAttribute), false))
        {
            // A value of a non-[Flags] enum that matches no member falls back to ToString.
            return exact != null ? Description(exact) : value.ToString();
        }

        long bits = Convert.ToInt64(value);
        // Lists every nonzero member whose bits are all set in the value: with A=1, B=2 and C=4,
        // the value 3 gives "A, B". Bits that no member covers are dropped, and an undefined 0
        // yields an empty string.
        return string.Join(", ", Members()
            .Where(f => { long v = Convert.ToInt64(f.GetValue(null)); return v != 0 && (bits & v) == v; })
            .Select(Description));
    }

    private IEnumerable<FieldInfo> Members() => EnumType.GetFields(BindingFlags.Public | BindingFlags.Static);

    /// <summary>
    /// Falls back to the field name when the member has no EnumDescriptionAttribute.
    /// </summary>
    private static string Description(FieldInfo field) =>
        field.GetCustomAttribute<EnumDescriptionAttribute>()?.Description ?? field.Name;
}
