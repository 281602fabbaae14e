// Stand-in for Microsoft.Exchange.WebServices.Data.ExtendedProperty (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public sealed class ExtendedProperty
    {
        internal ExtendedProperty(ExtendedPropertyDefinition propertyDefinition, object value) { PropertyDefinition = propertyDefinition; Value = value; }
        public ExtendedPropertyDefinition PropertyDefinition { get; }
        public object Value { get; set; }
    }
}
