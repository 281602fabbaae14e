namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>An approval workflow: its steps in order.</summary>
    public interface IValidationType
    {
        System.Collections.Generic.IEnumerable<IValidationStatus> Status { get; }
    }
}
