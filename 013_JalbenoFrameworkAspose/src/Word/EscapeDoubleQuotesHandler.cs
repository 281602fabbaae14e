/*
 * Rewrites merged string values that contain double quotes. The value is written at the field's
 * start, with each quote emitted as a QUOTE 34 field and every other character as plain text, and
 * the merge field's own text is then emptied.
 */
using System.Globalization;
using Aspose.Words.MailMerging;

namespace Jalbeno.Framework.Aspose.Word
{
    public class EscapeDoubleQuotesHandler : IFieldMergingCallback //Inherits IFieldMergingCallback
    {
        private const char speechmarkChar = '"';
        /// <summary>
        /// Created once, from the document of the first value that needs it, and reused for later
        /// fields.
        /// </summary>
        private global::Aspose.Words.DocumentBuilder m_builder;

        /// <summary>
        /// To handle speech marks. Described by Aspose: http://www.aspose.com/docs/display/wordsnet/Inserting+Speech+Marks+into+a+Mail+Merge+Region
        /// </summary>
        /// <param name="args"></param>
        public void FieldMerging(FieldMergingArgs args)
        {
            var val = args.FieldValue as string;
            // Non-string values such as numbers or dates pass through untouched.
            if (val == null) return;
            if (val.Contains(speechmarkChar.ToString(CultureInfo.InvariantCulture)))
            {
                if (m_builder == null)
                {
                    m_builder = new global::Aspose.Words.DocumentBuilder(args.Document);
                }
                m_builder.MoveTo(((global::Aspose.Words.Fields.Field) args.Field).Start);
                foreach (var qte in val)
                {
                    if (qte.Equals(speechmarkChar))
                        m_builder.InsertField("QUOTE 34");
                    else
                        m_builder.Write(qte.ToString(CultureInfo.InvariantCulture));
                }
                //we need to supress the field insertion
                args.Text = string.Empty;
            }
        }

        public void ImageFieldMerging(ImageFieldMergingArgs args)
        {
        }
    }
}
