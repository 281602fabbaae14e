using System;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// Mail-merge callback for fields whose document name passes ContainsIC with "_formatted" and
    /// whose value is a non-empty string: it inserts that value as HTML at the field and blanks the
    /// field's own text. One DocumentBuilder is created on first use for the args' document and
    /// then reused.
    /// </summary>
    public class HtmlHandler : IFieldMergingCallback
    {
        private global::Aspose.Words.DocumentBuilder m_builder;

        public void FieldMerging(FieldMergingArgs args)
        {
            string htmlFieldValue = args.FieldValue as string;
            if (htmlFieldValue != null && htmlFieldValue != string.Empty && args.DocumentFieldName.ContainsIC("_formatted"))
            {
                if (m_builder == null)
                    m_builder = new global::Aspose.Words.DocumentBuilder(args.Document);

                m_builder.MoveToMergeField(args.DocumentFieldName);
                m_builder.InsertHtml(htmlFieldValue, true);
                args.Text = String.Empty;
            }
        }

        public void ImageFieldMerging(ImageFieldMergingArgs args)
        {
            // do nothing
        }
    }
}
