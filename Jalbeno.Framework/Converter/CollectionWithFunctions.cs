using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Jalbeno.Framework.Converter
{
    /// <summary>
    /// A list of setting values with functions giving the text of an item (one to show it, one to
    /// store or compare it) and of the whole list. Without functions, ToString is used and the
    /// list's text joins the items' texts with ", ".
    /// </summary>
    [Serializable]
    public class CollectionWithFunctions<T> : List<T>
    {
        public CollectionWithFunctions()
        {
        }

        public CollectionWithFunctions(Func<T, string> displayFunction, Func<T, string> valueFunction)
            : this(displayFunction, valueFunction, null)
        {
        }

        public CollectionWithFunctions(Func<T, string> displayFunction, Func<T, string> valueFunction, Func<IEnumerable<T>, string> collectionDisplayFunction)
        {
            DisplayFunction = displayFunction;
            ValueFunction = valueFunction;
            CollectionDisplayFunction = collectionDisplayFunction;
        }

        [XmlIgnore]
        public Func<T, string> DisplayFunction { get; set; }

        [XmlIgnore]
        public Func<T, string> ValueFunction { get; set; }

        [XmlIgnore]
        public Func<IEnumerable<T>, string> CollectionDisplayFunction { get; set; }

        public string GetDisplayText(T item) => DisplayFunction != null ? DisplayFunction(item) : item?.ToString();

        public string GetValueText(T item) => ValueFunction != null ? ValueFunction(item) : item?.ToString();

        public override string ToString()
        {
            return CollectionDisplayFunction != null ? CollectionDisplayFunction(this) : string.Join(", ", this.Select(GetDisplayText));
        }
    }
}
