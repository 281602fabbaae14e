/*
 * An immutable tab stop whose position in millimetres, alignment and fill character are all fixed
 * at construction.
 */
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Document
{
    /// <summary>A tab stop of a cell's paragraphs; Position in millimetres.</summary>
    public class Tabstop
    {
        /// <summary>
        /// No range checks: any position, negative included, is stored as given.
        /// </summary>
        public Tabstop(double position, TabstopAlignment alignment, FillCharacter fillCharacter)
        {
            Position = position;
            Alignment = alignment;
            FillCharacter = fillCharacter;
        }

        public double Position { get; }

        public TabstopAlignment Alignment { get; }

        public FillCharacter FillCharacter { get; }
    }
}
