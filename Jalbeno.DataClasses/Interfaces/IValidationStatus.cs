using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>
    /// A step of an approval workflow: the status object it stands for, its place in the order, the user group
    /// that may set it and whether data may still be changed in it.
    /// </summary>
    public interface IValidationStatus
    {
        object ObjectStatus { get; }
        int Sort { get; }
        ts_DataUser Group { get; }
        bool CanChangeData { get; }
    }
}
