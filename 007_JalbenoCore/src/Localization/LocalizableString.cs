using System;
using System.Reflection;

namespace Jalbeno.Core.Localization
{
    /// <summary>
    /// A text of an attribute that is either the text itself or, with a ResourceType, the name of a static
    /// string property of that type whose value is the localized text (as the DataAnnotations attributes do).
    /// </summary>
    public class LocalizableString
    {
        private readonly string m_propertyName;

        /// <param name="propertyName">The attribute property the text belongs to, named in error messages.</param>
        public LocalizableString(string propertyName)
        {
            m_propertyName = propertyName;
        }

        public string Value { get; set; }

        public Type ResourceType { get; set; }

        /// <summary>The text; throws when the resource type has no public static string property named Value.</summary>
        public string GetLocalizableValue()
        {
            if (ResourceType == null || Value == null)
            {
                return Value;
            }

            var property = ResourceType.GetProperty(Value, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            if (property == null || property.PropertyType != typeof(string) || property.GetMethod == null)
            {
                throw new InvalidOperationException(
                    $"{m_propertyName}: {ResourceType.FullName} has no static string property {Value}.");
            }

            return (string)property.GetValue(null);
        }
    }
}
