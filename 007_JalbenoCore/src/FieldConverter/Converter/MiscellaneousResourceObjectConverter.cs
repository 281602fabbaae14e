/*
 * Converts miscellaneous resource objects but defines no fields of its own. Only the prefix
 * "MiscellaneousResourceObject." and the three constructors are set. The constructors forward a
 * single object, a list or a sequence to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class MiscellaneousResourceObjectConverter : ConverterBase<ts_DataMiscellaneousResourceObject>
    {
        /// <summary>
        /// The empty array produces an empty dictionary, so no field name finds an entry in this
        /// table.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[] {
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        public MiscellaneousResourceObjectConverter([CanBeNull] ts_DataMiscellaneousResourceObject data)
            : base(data)
        {
        }

        public MiscellaneousResourceObjectConverter([CanBeNull] IList<ts_DataMiscellaneousResourceObject> data)
            : base(data)
        {
        }

        public MiscellaneousResourceObjectConverter([CanBeNull] IEnumerable<ts_DataMiscellaneousResourceObject> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix
        {
            get { return "MiscellaneousResourceObject."; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return FieldsLookup; }
        }
    }
}
