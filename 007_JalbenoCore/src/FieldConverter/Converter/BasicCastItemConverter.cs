/*
 * Exposes a single text field, "note", read from a ts_DataBasicCast, and one sub-converter under
 * "person." that wraps the cast's Person in a ContactConverter. Both lookup tables are built once
 * in the static constructor and shared by every instance. The three constructors only hand a
 * single item, a list or a sequence on to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;


namespace Jalbeno.Core.FieldConverter.Converter
{
    public class BasicCastItemConverter : ConverterBase<ts_DataBasicCast>
    {
        #region private

        /// <summary>
        /// Keyed by each field's Name with OrdinalIgnoreCase, so "Note" and "note" find the same
        /// entry; ToDictionary throws if two fields share a name.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        [NotNull]
        private static readonly Dictionary<string, Func<ts_DataBasicCast, IConverter>> SubConverterLookup;

        static BasicCastItemConverter()
        {
            FieldsLookup = new IConverterField[]
            {
                new DynamicStringConverterField<ts_DataBasicCast>("note", n => n.Note),
            }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

            SubConverterLookup = new Dictionary<string, Func<ts_DataBasicCast, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"person.", GetPersonConverter},
            };
        }

        /// <summary>
        /// A missing cast or a missing Person still yields a ContactConverter, built over null, so
        /// "person." never resolves to null; the cast to ts_DataPerson picks the single-item
        /// constructor for the null literal.
        /// </summary>
        private static IConverter GetPersonConverter(ts_DataBasicCast arg)
        {
            if (arg?.Person == null)
                return new ContactConverter((ts_DataPerson)null);

            return new ContactConverter(arg.Person);
        }

        #endregion
        public BasicCastItemConverter([CanBeNull]ts_DataBasicCast data) : base(data)
        {
        }

        public BasicCastItemConverter([CanBeNull]IList<ts_DataBasicCast> data) : base(data)
        {
        }

        public BasicCastItemConverter([CanBeNull] IEnumerable<ts_DataBasicCast> data) : base(data)
        {
        }
        
        
        /// <inheritdoc />
        public override string FieldNamePrefix => "basicCastItem.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <inheritdoc />
        public override Dictionary<string, Func<ts_DataBasicCast, IConverter>> SubConverter => SubConverterLookup;
    }
}
