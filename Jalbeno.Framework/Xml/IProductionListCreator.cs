namespace Jalbeno.Framework.Xml
{
    /// <summary>
    /// Marks a builder of production list plans (columns and contents of a plan layout).
    /// </summary>
    public interface IProductionListCreator
    {
    }
}
