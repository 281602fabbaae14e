// Stand-in for Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition (EWS Managed API, not served): a named
// property in a property set; Id names the pair.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ExtendedPropertyDefinition : PropertyDefinitionBase
    {
        public ExtendedPropertyDefinition(Guid propertySetId, string name, MapiPropertyType mapiType)
        {
            PropertySetId = propertySetId;
            Name = name;
            MapiType = mapiType;
        }

        public Guid? PropertySetId { get; }
        public string Name { get; }
        public MapiPropertyType MapiType { get; }
        public string Id => PropertySetId + "/" + Name;
    }
}
