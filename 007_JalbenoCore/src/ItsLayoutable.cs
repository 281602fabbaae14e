/*
 * Lets a layout type be assigned; the property is write-only.
 */
namespace Jalbeno.Core
{
    public interface ItsLayoutable
    {
        tsLayoutType LayoutType { set; }
    }
}
