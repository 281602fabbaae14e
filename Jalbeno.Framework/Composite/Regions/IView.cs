namespace Jalbeno.Framework.Composite.Regions
{
    /// <summary>A view shown in a region.</summary>
    public interface IView
    {
        string ViewName { get; }
    }
}
