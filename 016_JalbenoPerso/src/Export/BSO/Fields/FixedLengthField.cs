/*
 * Builds an export field whose value is fitted to an exact width once, at construction. Short
 * values are padded on the alignment side and long values are cut.
 */
using System.ComponentModel.DataAnnotations;
using Jalbeno.Core.Export;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Perso.Export.BSO.Fields
{
    public class FixedLengthField : IExportField
    {
        public FixedLengthField(string name, string value, int length, Alignment alignment, char paddChar)
        {
            Name = name;
            Length = length;
            Alignment = alignment;
            PaddingCharacter = paddChar;
            // This runs last because GetValueString reads Length, Alignment and PaddingCharacter.
            // Called earlier, it would see only their zero and default values.
            Value = GetValueString(value);
        }

        /// <summary>
        /// This overload stores the value verbatim, without padding or truncation, even when its
        /// length differs from length.
        /// </summary>
        public FixedLengthField(string name, string value, int length)
        {
            Name = name;
            Length = length;
            Value = value;
        }

        public int Length { get; private set; }
        public string Name { get; private set; }
        public string       Value               { get; private set; }
        public Alignment    Alignment           { get; protected set; }
        public char         PaddingCharacter    { get; protected set; }

        public string GetValueString(string originalValue)
        {
            if (string.IsNullOrEmpty(originalValue))
            {
                // A null or empty input becomes a full run of padding. For example, a length of 4
                // with '0' gives "0000".
                return new string(PaddingCharacter, Length);
            }

            // Wenn der originalValue kürzer ist als Length
            if (originalValue.Length < Length)
            {
                if (Alignment == Alignment.Left)
                {
                    // Left alignment puts the text first and the padding after. For example, "ab"
                    // at length 4 with ' ' gives "ab  ".
                    return originalValue.PadRight(Length, PaddingCharacter);
                }
                else
                {
                    return originalValue.PadLeft(Length, PaddingCharacter);
                }
            }

            // This is reached when the value already has Length or more characters. The result
            // comes from the Left extension with Length as its argument.
            return originalValue.Left(Length);

        }
    }
}
