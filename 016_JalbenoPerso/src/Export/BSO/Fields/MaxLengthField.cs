/*
 * Limits a value to MaxLength characters without padding it. The result is computed once in the
 * constructor, after MaxLength is set, because GetValueString reads MaxLength.
 */
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Perso.Export.BSO.Fields
{
    public class MaxLengthField : IExportField
    {
        public MaxLengthField(string name, string value, int maxLength)
        {
            Name = name;
            MaxLength = maxLength;
            Value = GetValueString(value);
        }

        public int    MaxLength     { get; private set; }
        public string Name          { get; private set; }
        public string Value         { get; private set; }

        public string GetValueString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Null and empty both become an empty string, so Value is never null.
                return string.Empty;
            }

            return value.Left(MaxLength);
        }
    }
}
