/*
 * Makes a ts_DataResourceObjectPersons record available to field conversion. It has one field of
 * its own, the note, and two prefixes that pass the record's person and costume design on to other
 * converters. Field names and prefixes are matched ignoring case. Both lookup tables are static,
 * so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class ResourceObjectContainerConverter : ConverterBase<ts_DataResourceObjectPersons>
    {
        /// <summary>
        /// Keyed by each field's Name, ignoring case; ToDictionary throws during type
        /// initialisation if two fields share a name that differs only in case.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup =
            new IConverterField[]
                {
                    new DynamicConverterField<ts_DataResourceObjectPersons>(
                        "note",
                        Resources.ResourceContainerConverter_Note_Description,
                        (data, settings, dict) => data.Note)
                }
                .ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each prefix maps to a factory that builds a converter for the matching part of the given
        /// record.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, Func<ts_DataResourceObjectPersons, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<ts_DataResourceObjectPersons, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    {"costumeDesign.", GetCostumeDesignConverter},
                    {"person.", GetContactConverter}
                };

        private static IConverter GetContactConverter(ts_DataResourceObjectPersons container)
        {
            // The cast selects the single-record constructor. A null container still yields a
            // ContactConverter with null data, while a container with no person yields an
            // EmptyConverter instead.
            if (container == null)
                return new ContactConverter((ts_DataPerson)null);

            if (container.Person == null)
                return new EmptyConverter();

            return new ContactConverter(container.Person);
        }

        private static IConverter GetCostumeDesignConverter(ts_DataResourceObjectPersons container)
        {
            // Unlike the person case, a missing CostumeDesign is not replaced with an
            // EmptyConverter but passed on as null.
            if (container == null)
                return new ResourceContainerConverter((ts_DataResourceContainer)null);

            return new ResourceContainerConverter(container.CostumeDesign);
        }

        /// <summary>
        /// The single-record, list and sequence overloads all hand their data unchanged to the base
        /// class.
        /// </summary>
        public ResourceObjectContainerConverter([CanBeNull] ts_DataResourceObjectPersons data)
            : base(data)
        {
        }

        public ResourceObjectContainerConverter([CanBeNull] IList<ts_DataResourceObjectPersons> data)
            : base(data)
        {
        }

        public ResourceObjectContainerConverter([CanBeNull] IEnumerable<ts_DataResourceObjectPersons> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix
        {
            // The fixed prefix this converter reports; the names in its field and sub-converter
            // tables omit it.
            get { return "costumeobject."; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return FieldsLookup; }
        }

        public override Dictionary<string, Func<ts_DataResourceObjectPersons, IConverter>> SubConverter
        {
            get { return SubConverterLookup; }
        }
    }
}
