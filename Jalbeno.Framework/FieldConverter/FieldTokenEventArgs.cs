using System;

namespace Jalbeno.Framework.FieldConverter
{
    /// <summary>
    /// Raised for each field token; a handler sets Replacement to replace the token. A token whose
    /// Replacement stays null is left in the text as it was.
    /// </summary>
    public class FieldTokenEventArgs : EventArgs
    {
        public FieldTokenEventArgs(Field field, string token)
        {
            Field = field;
            Token = token;
        }

        public Field Field { get; }

        /// <summary>The token as it stands in the text, brackets included.</summary>
        public string Token { get; }

        public string Replacement { get; set; }
    }
}
