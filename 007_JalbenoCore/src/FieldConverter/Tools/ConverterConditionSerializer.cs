using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Tools {
    /// <summary>
    /// Stores the conditions of a plan content as the XML of an array of the condition type and reads them back. The
    /// condition types keep their rule in a typed property beside the base Rule, so the rule types of those
    /// properties are made known to the serializer.
    /// </summary>
    public class ConverterConditionSerializer : IConverterConditionSerializerService {
        public List<ICondition> GetSettingsObject(string settings, Type conditionType) {
            if (string.IsNullOrEmpty(settings)) return null;
            using var reader = new StringReader(settings);
            return ((Array)CreateSerializer(conditionType).Deserialize(reader)).Cast<ICondition>().ToList();
        }

        public string GetSettingsString(IEnumerable<ICondition> conditions, Type conditionType) {
            var items = conditions.ToArray();
            var array = Array.CreateInstance(conditionType, items.Length);
            Array.Copy(items, array, items.Length);
            using var writer = new StringWriter();
            CreateSerializer(conditionType).Serialize(writer, array);
            return writer.ToString();
        }

        private static XmlSerializer CreateSerializer(Type conditionType) =>
            new(conditionType.MakeArrayType(), conditionType.GetProperties()
                .Select(p => p.PropertyType)
                .Where(t => t != typeof(ConditionRule) && typeof(ConditionRule).IsAssignableFrom(t))
                .Distinct()
                .ToArray());
    }
}
