using System;

namespace Jalbeno.Framework.OrderedPropertyGrid
{
    /// <summary>
    /// Position of a property in a property grid whose type uses the PropertySorter converter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; }
    }
}
