/*
 * Pads export field strings to a given width for the LBVBW converter and validator. Null or empty
 * input yields only padding characters. Left alignment pads on the right, and any other alignment
 * pads on the left.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Payment.Export
{
    public static class ExportStringExtensions
    {
        #region Static methods

        /// <summary>
        /// Makes the width exact: "42" with length 6, '0' and Right gives "000042", while longer
        /// values are passed to Left with the target length.
        /// </summary>
        public static string EnsureLength( this string value, int length, char paddingCharacter, Alignment alignment )
        {
            if ( String.IsNullOrEmpty( value ) ) { return new string( paddingCharacter, length ); }
            if ( value.Length < length )
            {
                if ( alignment == Alignment.Left ) { return value.PadRight( length, paddingCharacter ); }
                return value.PadLeft( length, paddingCharacter );
            }

            return value.Left( length );
        }

        /// <summary>
        /// Pads the same way as EnsureLength but returns longer values unchanged, so the result can
        /// exceed length.
        /// </summary>
        public static string EnsureAltLeastLength( this string value, int length, char paddingCharacter, Alignment alignment )
        {
            if ( String.IsNullOrEmpty( value ) ) { return new string( paddingCharacter, length ); }
            if ( value.Length < length )
            {
                if ( alignment == Alignment.Left ) { return value.PadRight( length, paddingCharacter ); }
                return value.PadLeft( length, paddingCharacter );
            }

            return value;
        }

        #endregion
    }
}
