using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Dynamischer Konverter der neben dem Objekt selbst noch andere Parameter kennt und auch Objektparameter
    /// berücksichtigt.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DynamicConverter<T> : ConverterBase<T>
    {
        /// <summary>
        /// Prefix is returned unchanged as FieldNamePrefix; nested converters may build longer
        /// prefixes from it.
        /// </summary>
        private readonly string m_prefix;
        private readonly IDictionary<string, Func<IConverter>> m_childConverter;
        private readonly Dictionary<string, Func<T, IConverter>> m_subConverter;
        private readonly List<Func<T, IConverter>> m_directSubConverter;
        private readonly Dictionary<string, IConverterField> m_fields;

        public DynamicConverter([CanBeNull] T data, string prefix, Dictionary<string, Func<T, IConverter>> subConverters = null,
            IEnumerable<IConverterField> fields = null, List<Func<T, IConverter>> directSubConverter = null,
            IDictionary<string, Func<IConverter>> childConverter = null)
            : base(data)
        {
            m_prefix = prefix;
            // Stored as given and may stay null; GetChildConverter then returns null.
            m_childConverter = childConverter;
            // Null optional arguments become empty collections, so later code never has to check
            // them for null.
            m_subConverter = subConverters ?? new Dictionary<string, Func<T, IConverter>>();
            //use of dictionary ensures no double field might be added.
            m_fields = fields != null
                ? fields.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase)
                : new Dictionary<string, IConverterField>();
            // The factories in this list are also called with default(T) by GetConditionType, so
            // each one must accept a null or default argument.
            m_directSubConverter = directSubConverter ?? new List<Func<T, IConverter>>();
        }

        /// <summary>
        /// Same setup as the single-item constructor; only the data handed to the base class
        /// differs.
        /// </summary>
        public DynamicConverter([CanBeNull] IList<T> data, string prefix, Dictionary<string, Func<T, IConverter>> subConverters = null,
            IEnumerable<IConverterField> fields = null, List<Func<T, IConverter>> directSubConverter = null,
            IDictionary<string, Func<IConverter>> childConverter = null)
            : base(data)
        {
            m_prefix = prefix;
            m_childConverter = childConverter;
            m_subConverter = subConverters ?? new Dictionary<string, Func<T, IConverter>>();
            //use of dictionary ensures no double field might be added.
            m_fields = fields != null
                ? fields.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase)
                : new Dictionary<string, IConverterField>();
            m_directSubConverter = directSubConverter ?? new List<Func<T, IConverter>>();
        }

        /// <summary>
        /// Same setup as the single-item constructor, for a sequence of items.
        /// </summary>
        public DynamicConverter([CanBeNull] IEnumerable<T> data, string prefix, Dictionary<string, Func<T, IConverter>> subConverters = null,
            IEnumerable<IConverterField> fields = null, List<Func<T, IConverter>> directSubConverter = null,
            IDictionary<string, Func<IConverter>> childConverter = null)
            : base(data)
        {
            m_prefix = prefix;
            m_childConverter = childConverter;
            m_subConverter = subConverters ?? new Dictionary<string, Func<T, IConverter>>();
            //use of dictionary ensures no double field might be added.
            m_fields = fields != null
                ? fields.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase)
                : new Dictionary<string, IConverterField>();
            m_directSubConverter = directSubConverter ?? new List<Func<T, IConverter>>();
        }

        /// <summary>
        /// Without data and prefix: the fields and the child converters chosen by switch name (mail merge).
        /// </summary>
        public DynamicConverter(IEnumerable<IConverterField> fields, IDictionary<string, Func<IConverter>> converterSwitch)
            : this((IList<T>)null, string.Empty, null, fields, null, converterSwitch)
        {
        }

        /// <summary>
        /// Prefix zur Bezeichnung der Felder, z.B. person.lastname oder person.person.lastname bei Rekursion
        /// </summary>
        public override string FieldNamePrefix => m_prefix;

        /// <summary>
        /// Liste der Felder, die von diesem Converter verarbeitet werden können
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => m_fields;

        /// <summary>
        /// Dictionary, welches auf Grundlage des Feldnamens entscheidet, welcher Converter verwendet wird
        /// </summary>
        public override Dictionary<string, Func<T, IConverter>> SubConverter => m_subConverter;

        /// <inheritdoc />
        protected override List<Func<T, IConverter>> DirectSubConverter => m_directSubConverter;

        /// <inheritdoc />
        public override System.Type GetConditionType(string fieldname)
        {
            // Each factory is called with default(T), not with real data, so only the field type
            // is asked for. The first non-null type wins, so list order decides conflicts. With no
            // direct sub converters the result is null.
            return m_directSubConverter
                .Select(conv => conv.Invoke(default))
                .Select(c => c.GetConditionType(fieldname))
                .FirstOrDefault(type => type != null);
        }

        /// <inheritdoc />
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // This is null when no childConverter was passed to the constructor.
            return m_childConverter;
        }
    }
}
