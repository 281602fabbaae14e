/*
 * Sorts the properties a property grid shows: it reads them through TypeDescriptor, orders their
 * names, and lets PropertyDescriptorCollection.Sort rearrange the descriptors by that name list.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Jalbeno.Framework.OrderedPropertyGrid
{
    /// <summary>
    /// Type converter that lists the properties by their PropertyOrder (then by name) instead of alphabetically.
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context) => true;

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var properties = TypeDescriptor.GetProperties(value, attributes);
            // A property without PropertyOrder sorts as int.MaxValue, so it comes after every
            // ordered one. Equal orders fall back to the name.
            var ordered = properties.Cast<PropertyDescriptor>()
                .OrderBy(p => (p.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute)?.Order ?? int.MaxValue)
                .ThenBy(p => p.Name)
                .Select(p => p.Name)
                .ToArray();
            return properties.Sort(ordered);
        }
    }
}
