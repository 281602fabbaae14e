/*
 * Rewrites history entries of the form [Property]: [old] -> [new] into readable text for a given
 * type. Each match is replaced by the property's DisplayName, or its raw name, followed by both
 * values as converted back by the property's HistorySaveAttribute. Display names are cached per
 * type and property name in a plain dictionary.
 */
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core.Services
{
    public class GenericHistoryService
    {
        private readonly Dictionary<Tuple<Type, string>, string> m_propertyDisplayNames;
        public GenericHistoryService()
        {
            m_propertyDisplayNames = new Dictionary<Tuple<Type, string>, string>();
        }

        public string ConvertHistoryText(string orderHistoryText, Type type)
        {
            // Text outside the pattern is kept as is. Example: "[Status]: [1] -> [2]" becomes
            // "State: x -> y" when Status carries DisplayName "State" and its attribute loads 1
            // and 2 as x and y.
            return Regex.Replace(
                orderHistoryText,
                @"\[(?<name>.*)\]: \[(?<old>.*)\]\s-> \[(?<new>.*)\]",
                m => OrderMatch(m, type));
        }

        public string OrderMatch(Match match, Type type)
        {
            string propertyName = match.Groups["name"].Value;
            string displayName = GetPropertyDisplayName(type, propertyName);
            object oldHistoryValue = GetPropertyValue(type, propertyName, match.Groups["old"].Value);
            object newHistoryValue = GetPropertyValue(type, propertyName, match.Groups["new"].Value);
            // A value resolved to null formats as an empty string, giving for example "State:  ->
            // y".
            return string.Format("{0}: {1} -> {2}", displayName, oldHistoryValue, newHistoryValue);
        }

        private string GetPropertyDisplayName(Type type, string propertyName)
        {
            string propertyDisplayName;
            Tuple<Type, string> keyTuple = Tuple.Create(type, propertyName);
            // Every name is cached, fallbacks included, so the reflection lookup runs once per
            // type and property name.
            if (m_propertyDisplayNames.TryGetValue(keyTuple, out propertyDisplayName))
            {
                return propertyDisplayName;
            }

            PropertyInfo? property = type.GetProperty(propertyName);
            if (property == null)
            {
                return AddDisplayName(propertyName, keyTuple);
            }

            DisplayNameAttribute displayName = property.GetCustomAttribute<DisplayNameAttribute>();
            if (displayName == null)
            {
                return AddDisplayName(propertyName, keyTuple);
            }

            return AddDisplayName(displayName.DisplayName, keyTuple);
        }

        private string AddDisplayName(string propertyName, Tuple<Type, string> keyTuple)
        {
            m_propertyDisplayNames.Add(keyTuple, propertyName);
            return propertyName;
        }

        /// <summary>
        /// Returns null when the type lacks the property or the property has no
        /// HistorySaveAttribute, so the raw history text is not shown.
        /// </summary>
        private object? GetPropertyValue(Type type, string propertyName, string historyValue)
        {
            PropertyInfo? property = type.GetProperty(propertyName);
            if (property == null)
            {
                return null;
            }

            HistorySaveAttribute? historySaveAttribute = property.GetCustomAttribute<HistorySaveAttribute>();
            if (historySaveAttribute == null)
            {
                return null;
            }

            return historySaveAttribute.Load(historyValue);
        }
    }
}
