using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// How a number is written by ts_Tools.GetNumberValue: .NET format, culture, part, or in words.
    /// </summary>
    public class NumberValueParameter
    {
        public string Format { get; set; }
        public string CultureName { get; set; }
        public NumberPart Part { get; set; }
        public int FractionalDigits { get; set; } = 2;
        public bool FormatAsWords { get; set; }

        /// <summary>The culture of CultureName ("Invariant" for the invariant culture); setting it sets CultureName.</summary>
        public CultureInfo Culture
        {
            get
            {
                if (string.IsNullOrEmpty(CultureName))
                    return CultureInfo.CurrentCulture;
                if (string.Equals(CultureName, "Invariant", System.StringComparison.OrdinalIgnoreCase))
                    return CultureInfo.InvariantCulture;
                try { return CultureInfo.GetCultureInfo(CultureName); }
                catch (CultureNotFoundException) { return CultureInfo.CurrentCulture; }
            }
            set => CultureName = value?.Name;
        }
    }
}
