using System.Diagnostics.CodeAnalysis;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// Converter handler for filtering fields.
    /// </summary>
    /// <remarks>
    /// <para>
    /// sample code:
    /// <code language="VB">
    /// modUtilities.SalvaReportAvanzati(reportFile, doc, reportTargetPath + "Complaint-" + report.ComplaintId.ToString + "-Report-" + report.Id.ToString + ".doc", digitalSigner, reportSignaturePath,EntityConverter);
    /// </code>
    /// with:
    /// <code language="VB">
    /// Public Shared Sub SalvaReportAvanzati(ByVal reportFile As FileInfo, ByVal doc As Document, ByVal filename As String, ByVal digitalSigner As Aspose.Words.DigitalSignatures.Signer, ByVal reportSignaturePath As String, ByVal converter As EntityConverter)
    ///    Dim myCallBack As New ConverterFilterMergeFieldHandler(False)
    ///
    ///    doc.MailMerge.FieldMergingCallback = myCallBack
    ///    System.Diagnostics.Trace.WriteLine("SS: CONVERTITE")
    ///    Jalbeno.Framework.Utils.ExecutionTimer.Instance.Counter("CONVERSIONE")
    ///    doc.MailMerge.Execute(New DataTableReader(converter.GetDataSet))
    /// End Sub
    /// </code>
    /// </para>
    /// <para>
    /// information on FieldMergingArgs properties.
    /// <example>
    /// <remarks>
    /// <para>{ UPPER  { MERGEFIELD  IMPRESA.Denominazione \* CharFormat }  }</para>
    /// <para>FieldName = IMPRESA.Denominazione</para>
    /// <para>FieldValue = "Example Company S.p.A."</para>
    /// <para>[Lavorazioni.IsGiudiziale]_%RowRemove%_TESTO_PER_FILTRO_1</para>
    /// <para>[Lavorazioni.IsNormale]_%RowRemove%_TESTO_PER_FILTRO_2</para>
    /// </remarks>
    /// </example>
    /// </para>
    /// </remarks>
    /// <seealso cref="Word.ConverterFilterMergeFieldNodeChangingHandler">ConverterFilterMergeFieldNodeChangingHandler</seealso>
    public class ConverterFilterMergeFieldHandler : global::Aspose.Words.MailMerging.IFieldMergingCallback
    {
        private readonly bool m_deleteField;

        /// <summary>
        /// Initializes a new instance of the ConverterFilterMergeFieldHandler class.
        /// </summary>
        /// <param name="deleteFieldWithFilter">if set to <c>true</c> the field containing <c>Filtre=</c> would be deleted after processing the filter</param>
        public ConverterFilterMergeFieldHandler(bool deleteFieldWithFilter)   
        {
            m_deleteField = deleteFieldWithFilter;
        }

        void global::Aspose.Words.MailMerging.IFieldMergingCallback.FieldMerging(global::Aspose.Words.MailMerging.FieldMergingArgs args)
        {
            // Only fields whose displayed result contains '=' are treated as filters; others are
            // left for normal merging.
            if (args.Field.Result.Contains("="))
            {
                string strTest = args.Field.Result;
                int filterindex = strTest.LastIndexOf("=");
                // The filter value is the text between the last '=' and the next '»'. If no '»'
                // follows, the text runs to the end of the result.
                int closeIndex = strTest.IndexOf("»", (filterindex + 1));
                if (closeIndex < 0)
                    closeIndex = strTest.Length;
                string strFiltro = strTest.Substring(filterindex + 1, closeIndex - filterindex - 1).Trim();
                // The field value is compared as text with the filter; a null value counts as empty.
                if (!strFiltro.Equals((args.FieldValue ?? string.Empty).ToString()))
                {
                    const string removeCommand = "%RowRemove%";
                    // This marker text is what ConverterFilterMergeFieldNodeChangingHandler looks
                    // for to remove the table row.
                    args.Text = removeCommand;
                }
                else
                {
                    if (m_deleteField)
                        args.Text = "";
                }
            }
        }
        void global::Aspose.Words.MailMerging.IFieldMergingCallback.ImageFieldMerging(global::Aspose.Words.MailMerging.ImageFieldMergingArgs args)
        {

        }
    }
}
