/*
 * Fills numbers with zeros on the left to a fixed width by passing right alignment and '0' to
 * FixedLengthField. For example, 7 at width 4 becomes "0007". The string overload pads digit text
 * the same way.
 */
using Jalbeno.Core.Export;

namespace Jalbeno.Perso.Export.BSO.Fields
{
    public class FixedLengthNumberField : FixedLengthField
    {
        public FixedLengthNumberField(string name, int value, int length)
            : base(name, value.ToString(), length, Alignment.Right, '0')
        {
        }

        public FixedLengthNumberField(string name, long value, int length)
            : base(name, value.ToString(), length, Alignment.Right, '0')
        {
        }

        public FixedLengthNumberField(string name, string value, int length)
            : base(name, value, length, Alignment.Right, '0')
        {
        }
    }
}
