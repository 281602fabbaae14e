using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A plan as its cells are formatted: the base font of its texts.</summary>
    public interface IPlan
    {
        FontInfo Font { get; }
    }
}
