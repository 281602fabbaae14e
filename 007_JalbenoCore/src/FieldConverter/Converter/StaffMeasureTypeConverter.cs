/*
 * Exposes measure types to the field-converter framework. It offers name and description fields
 * and one sub-converter that turns the type's CarriedOutByPerson into a contact converter. The
 * field table is built once in the static constructor, compares names case-insensitively and is
 * shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Measures;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
// ReSharper disable StaticMemberInitializerReferesToMemberBelow

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class StaffMeasureTypeConverter : ConverterBase<ts_DataMeasureType>
    {

        /// <summary>
        /// The second argument of each field is its display description, here in German for the
        /// description field.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookUp;
        private static readonly Dictionary<string, Func<ts_DataMeasureType, IConverter>> SubConverterLookup;

        public override string FieldNamePrefix => "MeasureType.";
        public override Dictionary<string, IConverterField> Fields => FieldsLookUp;
        public override Dictionary<string, Func<ts_DataMeasureType, IConverter>> SubConverter => SubConverterLookup;

        static StaffMeasureTypeConverter()
        {
            // Field names are lower-case but the OrdinalIgnoreCase comparer lets "Name" or
            // "DESCRIPTION" match as well.
            FieldsLookUp = new IConverterField[]
            {
                new DynamicConverterField<ts_DataMeasureType>
                (
                    "name",
                    "Name",
                    (data, sett) => data.Name
                ),
                new DynamicConverterField<ts_DataMeasureType>
                (
                    "description",
                    "Beschreibung",
                    (data, sett) => data.Description
                )
            }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

            // Unlike the field table, this dictionary uses the default comparer, so
            // "ResponsiblePerson." must match its case exactly.
            SubConverterLookup = new Dictionary<string, Func<ts_DataMeasureType, IConverter>>()
                                 {
                                     { "ResponsiblePerson.", GetLecturerConverter },
                                 };

            
        }

        /// <summary>
        /// Three outcomes are possible: a null measure type yields a contact converter over null, a
        /// type without CarriedOutByPerson yields an EmptyConverter, and otherwise the converter
        /// wraps that person.
        /// </summary>
        private static IConverter GetLecturerConverter(ts_DataMeasureType arg)
        {
            if (arg == null)
            {
                return new ContactConverter((ts_DataPerson)null);
            }
            if (arg.CarriedOutByPerson == null)
            {
                return new EmptyConverter();
            }

            return new ContactConverter(arg.CarriedOutByPerson);
        }



        /// <summary>
        /// Data may be null. The base class receives it unchanged, as with the list and sequence
        /// overloads.
        /// </summary>
        public StaffMeasureTypeConverter([CanBeNull] ts_DataMeasureType data) : base(data)
        {
        }

        public StaffMeasureTypeConverter([CanBeNull] IList<ts_DataMeasureType> data) : base(data)
        {
        }

        public StaffMeasureTypeConverter([CanBeNull] IEnumerable<ts_DataMeasureType> data) : base(data)
        {
        }

    }
}
