/*
 * Exposes the fields of an activity type, or a list or sequence of them, under the prefix
 * "activitytype.". The static constructor builds one case-insensitive table that maps each field
 * name to a lambda over the type. Boolean flags use the bool field class. Names and the category
 * use the general field class, and their second lambda parameter is ignored. Every instance
 * returns that shared table from Fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Teil eines Converters, welcher Activitytype enthält.
    /// </summary>
    public class ActivityTypeConverter : ConverterBase<ts_DataActivityType>
    {
        #region Fields

        /// <summary>
        /// Für diese Felder erstellt dieser Converter zum Zeitpunkt der Ausführung den Inhalt.
        /// Feldname -> ConverterField
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFields;

        #endregion

        static ActivityTypeConverter()
        {
            // Templates use these key strings, which need not match the property: "isRehearsal"
            // reads IsInternalRehearsal and "englishName" reads NameEN, so renaming a key breaks
            // lookups even when the property stays. Duplicate keys, compared ignoring case, make
            // ToDictionary throw during type initialization. "category" and "categoryid" read the
            // same enum. The "d" format gives its numeric value, so a category with underlying
            // value 3 yields "3" for categoryid, while category goes through ConvertToString.
            ConverterFields = new List<IConverterField>
                              {
                                  new DynamicBoolConverterField<ts_DataActivityType>("isPublic", t => t.IsPublic),
                                  new DynamicBoolConverterField<ts_DataActivityType>("isRehearsal", t => t.IsInternalRehearsal),
                                  new DynamicBoolConverterField<ts_DataActivityType>("isPremiere", t => t.IsPremiere),
                                  new DynamicBoolConverterField<ts_DataActivityType>("isCountdowntype", t => t.IsCountDownTyp),
                                  new DynamicBoolConverterField<ts_DataActivityType>("isLikeperformance", t => t.IsLikePerformance),
                                  new DynamicBoolConverterField<ts_DataActivityType>("isPerformance", t => t.IsPerformance),
                                  new DynamicBoolConverterField<ts_DataActivityType>("isInternal", t => t.IsInternal),
                                  new DynamicConverterField<ts_DataActivityType>("name", (typ, setting) => typ.Name),
                                  new DynamicConverterField<ts_DataActivityType>("shortName", (typ, setting) => typ.ShortName),
                                  new DynamicConverterField<ts_DataActivityType>("printName", (typ, setting) => typ.PrintName),
                                  new DynamicConverterField<ts_DataActivityType>("shortPrintName", (typ, setting) => typ.ShortPrintName),
                                  new DynamicConverterField<ts_DataActivityType>("englishName", (typ, setting) => typ.NameEN),
                                  new DynamicConverterField<ts_DataActivityType>("englishShortName", (typ, setting) => typ.ShortNameEN),
                                  new DynamicConverterField<ts_DataActivityType>("category", (typ, setting) => typ.Category.ConvertToString()),
                                  new DynamicConverterField<ts_DataActivityType>("categoryid", (typ, setting) => typ.Category.ToString("d")),
                              }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
        }
        #region Constructor
        public ActivityTypeConverter([CanBeNull] ts_DataActivityType data)
            : base(data)
        {
        }

        public ActivityTypeConverter(IList<ts_DataActivityType> data)
            : base(data)
        {
        }

        public ActivityTypeConverter(IEnumerable<ts_DataActivityType> data)
            : base(data)
        {
        }
        #endregion

        #region IConverter Members

        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        /// <value>The name of the field.</value>
        public override string FieldNamePrefix => "activitytype.";

        /// <summary>
        /// Returns the static table itself, so any change to it would be seen by every converter
        /// instance.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => ConverterFields;
        #endregion
    }
}
