using Aspose.Words;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// DocumentBuilder extensions
    /// </summary>
    public static class DocumentBuilderExtensions
    {
        /// <summary>
        /// Writes the format.
        /// </summary>
        /// <param name="documentBuilder" />
        /// <param name="formatString"></param>
        /// <param name="formatArgs">The format args.</param>
        public static void WriteFormat(this DocumentBuilder documentBuilder, string formatString, params object[] formatArgs)
        {
            // formatString follows string.Format rules, so literal braces must be doubled.
            documentBuilder.Write( string.Format(formatString, formatArgs) );
        }
    }
}
