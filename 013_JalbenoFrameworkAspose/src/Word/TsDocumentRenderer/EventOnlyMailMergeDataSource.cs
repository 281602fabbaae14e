/*
 * Gives a mail merge exactly one empty record, so the merge runs once and raises its field-merging
 * callbacks without this source supplying any values. MoveNext is true once and false after that,
 * GetValue never returns a value, and there is no child source.
 */
using Aspose.Words.MailMerging;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    /// <summary>
    /// Erstellt ein Datenquelle die nur eine Ziehung simuliert und keine echten Daten zieht.<br />
    /// Siehe: http://www.aspose.com/docs/display/wordsnet/Executing+Mail+Merge
    /// </summary>
    public class EventOnlyMailMergeDataSource : IMailMergeDataSource
    {
        private readonly string m_regionName;
        /// <summary>
        /// Set by the first MoveNext and never reset, so each instance serves only one merge pass.
        /// </summary>
        private bool m_movedOnce;

        public EventOnlyMailMergeDataSource()
        {
            m_regionName = string.Empty;
        }

        public EventOnlyMailMergeDataSource(string regionName)
        {
            this.m_regionName = regionName;
        }

        public bool MoveNext()
        {
            if (m_movedOnce)
            {
                return false;
            }

            m_movedOnce = true;
            return true;
        }

        /// <summary>
        /// Returning false reports that this source has no value for the field.
        /// </summary>
        public bool GetValue(string fieldName, out object fieldValue)
        {
            fieldValue = string.Empty;
            return false;
        }

        public IMailMergeDataSource GetChildDataSource(string tableName)
        {
            return null;
        }

        /// <summary>
        /// Returns the region name given to the constructor. It is empty for the parameterless
        /// constructor, which is the one MergeContentFieldWithDocument uses.
        /// </summary>
        public string TableName
        {
            get { return m_regionName; }
        }
    }
}
