/*
 * Exposes the name, sort number and module of ts_DataOwnerGroup records as report fields under the
 * "owner." prefix. One static field table is built by the static constructor and shared by every
 * instance. Each constructor only passes its single group or its sequence of groups to
 * ConverterBase. Lookup ignores case, so "name" and "Name" reach the same field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Converts owner groups into report fields.
    /// </summary>
    public class OwnerGroupConverter : ConverterBase<ts_DataOwnerGroup>
    {
        #region Fields

        /// <summary>
        /// Set once during type initialization and never replaced; its keys are the bare field
        /// names without the prefix.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        #endregion Fields

        #region IDataProvider<ts_dataswkmodel> Implementation

        /// <summary>
        /// The returned text includes its trailing dot, while the field names in FieldsLookup carry
        /// none.
        /// </summary>
        public override string FieldNamePrefix { get { return "owner."; } }

        #endregion

        #region Constructors + Destructor


        /// <summary>
        /// Marked to accept a null group; the value goes to the base constructor unchanged.
        /// </summary>
        public OwnerGroupConverter([CanBeNull] ts_DataOwnerGroup data)
            : base(data)
        {

        }
        /// <summary>
        ///     Initializes a new instance of the <see cref="OwnerGroupConverter" /> class
        ///     for the given owner groups.
        /// </summary>
        /// <param name="data">
        ///     The owner groups to convert.
        /// </param>
        public OwnerGroupConverter(IEnumerable<ts_DataOwnerGroup> data)
            : base(data)
        {

        }

        #endregion

        #region overrides

        /// <summary>
        ///     Gets a collection which related between a configuration key and a value converter.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields
        {
            get
            {
                return FieldsLookup;
            }
        }

        /// <summary>
        /// Runs once before the type is first used; every field lambda ignores its setting and
        /// dictionary arguments and reads only the group.
        /// </summary>
        static OwnerGroupConverter()
        {
            // ToDictionary throws if two names match ignoring case, which would fail type
            // initialization. Sort uses "N0", so 1234 becomes "1,234" under an English culture and
            // never shows decimals.
            FieldsLookup = new IConverterField[]
                               {
                                   #region header

                                   new DynamicConverterField<ts_DataOwnerGroup>("Name", Resources.OwnerGroupConverter_Name_Description, (data, sett, dict) => data.Name),
                                   new DynamicConverterField<ts_DataOwnerGroup>("Sort", Resources.OwnerGroupConverter_Sort_Description, (data, sett, dict) => data.Sort.ToString("N0")),
                                   new DynamicConverterField<ts_DataOwnerGroup>("Module", Resources.OwnerGroupConverter_Module_Description, (data, sett, dict) => data.Modul.ConvertToString()),
                                   #endregion
                               }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
        }

        #endregion
    }
}
