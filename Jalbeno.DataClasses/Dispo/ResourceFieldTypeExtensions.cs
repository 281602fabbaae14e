using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public static class ResourceFieldTypeExtensions
    {
        /// <summary>The filled fields as "name: value", separated by ", ", in the fields' order.</summary>
        public static string Describe(IEnumerable<IResourceFieldData> fields)
            => string.Join(", ", fields.Where(n => n.ResourceFieldType != null && !string.IsNullOrEmpty(n.DisplayText))
                .OrderBy(n => n.ResourceFieldType.Sort).ThenBy(n => n.ResourceFieldType.Name)
                .Select(n => $"{n.ResourceFieldType.Name}: {n.DisplayText}"));
    }
}
