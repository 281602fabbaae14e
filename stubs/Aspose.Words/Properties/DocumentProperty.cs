// Stand-in for Aspose.Words.Properties.DocumentProperty (paid library, not served).
using System;
using System.Globalization;

namespace Aspose.Words.Properties
{
    public class DocumentProperty
    {
        internal DocumentProperty(string name, object value) { Name = name; Value = value; }

        public string Name { get; }
        public object Value { get; set; }

        public PropertyType Type => Value switch
        {
            bool _ => PropertyType.Boolean,
            DateTime _ => PropertyType.DateTime,
            double _ => PropertyType.Double,
            int _ => PropertyType.Number,
            string _ => PropertyType.String,
            _ => PropertyType.Other
        };

        public bool ToBool() => Convert.ToBoolean(Value, CultureInfo.InvariantCulture);
        public DateTime ToDateTime() => Convert.ToDateTime(Value, CultureInfo.InvariantCulture);
        public double ToDouble() => Convert.ToDouble(Value, CultureInfo.InvariantCulture);
        public int ToInt() => Convert.ToInt32(Value, CultureInfo.InvariantCulture);
        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture);
    }
}
