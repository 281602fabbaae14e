namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>A category attachments are filed under.</summary>
    public interface IAttachmentCategory
    {
        int CategoryID { get; }
        string Code { get; }
    }
}
