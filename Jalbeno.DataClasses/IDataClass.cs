namespace Jalbeno.DataClasses
{
    /// <summary>An editable record: it knows whether it is new or changed, and saves, deletes or drops its changes.</summary>
    public interface IDataClass
    {
        bool IsNew { get; }
        bool IsDirty { get; }
        bool Save(out string message);
        bool Delete();
        void RejectChanges();
    }
}
