// Stand-in for Microsoft.Exchange.WebServices.Data.PropertySet (EWS Managed API, not served).
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public class PropertySet
    {
        public PropertySet(BasePropertySet basePropertySet, params PropertyDefinitionBase[] additionalProperties)
        {
            BasePropertySet = basePropertySet;
            AdditionalProperties = new List<PropertyDefinitionBase>(additionalProperties);
        }

        public BasePropertySet BasePropertySet { get; }
        internal List<PropertyDefinitionBase> AdditionalProperties { get; }
    }
}
