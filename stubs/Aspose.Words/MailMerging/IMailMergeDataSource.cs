// Stand-in for Aspose.Words.MailMerging.IMailMergeDataSource (paid library, not served): the records a mail merge
// fills merge fields from.
namespace Aspose.Words.MailMerging
{
    public interface IMailMergeDataSource
    {
        string TableName { get; }
        bool MoveNext();
        bool GetValue(string fieldName, out object fieldValue);
        IMailMergeDataSource GetChildDataSource(string tableName);
    }
}
