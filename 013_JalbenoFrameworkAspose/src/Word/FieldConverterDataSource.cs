using System;
using System.Diagnostics;
using System.IO;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.FieldConverter;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// Data source for Aspose field merging.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Script sample
    /// <code language="VB">
    /// Using tmpexcel As New global::Aspose.Cells.Workbook(ReportEntity.Template)
    ///
    ///    tmpexcel.FileFormatExtension = global::Aspose.Cells.FileFormatUtil.SysFormatToExt(result.FileFormatType)
    ///    reportDatasource.TableName = "Lavorazioni"
    ///
    ///    tmpexcel.Open(result.OutputFilePath)
    ///
    ///    ' Execute the template
    ///    tmpexcel.Process(reportDatasource)
    ///
    ///    ' Save the template
    ///    tmpexcel.Save(result.OutputFilePath)
    ///
    /// End Using
    /// </code>
    /// </para>
    /// </remarks>
    public partial class FieldConverterDataSource: IMailMergeDataSource
    {
        [NotNull]
        private readonly IConverter m_converter;

        private readonly string m_tableName;

        private readonly System.Lazy<FieldParser> m_lazyFieldParser = new System.Lazy<FieldParser>(()=>new FieldParser{IgnoreBadFormat = true});

        [CanBeNull]
        private readonly IConverterContext m_converterContext;

        /// <summary>
        /// Get the child data source.
        /// </summary>
        /// <param name="tableName">The name of the child data source.</param>
        /// <returns>The child data source with the specified name or null.</returns>
        [CanBeNull]
        public IMailMergeDataSource GetChildDataSource(string tableName)
        {
            var childConverter = m_converter.GetChildConverter(tableName);
            if (childConverter == null)
                return null;
            // The child source keeps the same context, so image lookup also applies in nested
            // regions.
            return new FieldConverterDataSource(childConverter, tableName, m_converterContext);
        }


        /// <summary>
        /// The name of the data source. Used internally by Aspose.
        /// </summary>
        public string TableName
        {
            get { return m_tableName; }
        }

        /// <summary>
        /// Gets the value of the specified field in the current record.
        /// </summary>
        /// <param name="fieldName">The name of the field. This value is trimmed from the start and the end.</param>
        /// <param name="fieldValue">Out The retrieved field value. The value must be a string, numeric or datetime type. If the field is not found the method should return false and leave FieldValue as null.</param>
        public bool GetValue(string fieldName, out object fieldValue)
        {
            var field = GetField(fieldName);
            if (field == null)
            {
                // Not found returns false with an empty string rather than null.
                fieldValue = string.Empty;
                return false;
            }
            var fieldCode = field.Name;
            if(!string.IsNullOrEmpty(m_tableName))
            {
                // A prefix "TableName." is stripped, so in table "Rows" the field "Rows.Price" is
                // looked up as "Price".
                if(fieldCode.StartsWith(m_tableName + ".", StringComparison.CurrentCultureIgnoreCase))
                {
                    fieldCode = fieldCode.Right(fieldCode.Length - m_tableName.Length - 1);
                }
            }
            var fieldParameters = FieldConverterParameters.FromDictionary(field.Properties);
            // Images are tried only when there is a context. If the converter reports an image, it
            // is returned as a byte array and text lookup is skipped.
            if(m_converterContext !=null)
            {
                Stream image;
                if(m_converter.GetImageStream(fieldCode, out image, fieldParameters.Format, fieldParameters, m_converterContext))
                {
                    if(image !=null)
                    {
                        using(image)
                        using(var buffer = new MemoryStream())
                        {
                            // The whole stream is copied into the buffer.
                            image.CopyTo(buffer);
                            fieldValue = buffer.ToArray();
                        }
                    }
                    else
                    {
                        fieldValue = null;
                    }
                    return true;
                }
            }
            
            var result = false;
            var converterValue = String.Empty;
            // A converter exception is traced as a warning and treated as not found with an empty
            // value.
            try
            {
                result = m_converter.GetValue(fieldCode, out converterValue, fieldParameters.Format, fieldParameters);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning(ex.Message); 
            }
            // Before and Follow are added only around a non-empty value, so an empty field stays
            // empty.
            if (!String.IsNullOrEmpty(converterValue))
            {
                if (!String.IsNullOrEmpty(fieldParameters.Before))
                {
                    converterValue = ts_String.DecodeWhitespaceCodes(fieldParameters.Before) + converterValue;
                }
                if (!String.IsNullOrEmpty(fieldParameters.Follow))
                {
                    converterValue = converterValue + ts_String.DecodeWhitespaceCodes(fieldParameters.Follow);
                }
            }
            fieldValue = converterValue;
            return result;
        }

        [CanBeNull]
        private Field GetField(string fieldCode)
        {
            // we parse fieldCode as a mergefiled code content
            fieldCode = "[" + fieldCode + "]";
            return m_lazyFieldParser.Value.ParseField(fieldCode);
        }

        /// <summary>
        /// Pulls the next record. Called by Aspose internally to read all records.
        /// </summary>
        /// <returns></returns>
        public bool MoveNext()
        {
            return m_converter.MoveNext();
        }

        public IConverter Converter
        {
            get { return m_converter; }
        }
    }
}
