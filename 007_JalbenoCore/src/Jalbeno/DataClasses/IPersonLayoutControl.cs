/*
 * Person tab that also exposes its layout control, typed only as object.
 */
namespace Jalbeno.DataClasses
{
  public interface IPersonLayoutControl : IPersonTabControl
  {
    object LayoutControl { get; }
  }
}
