using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using Jalbeno.Core.FieldConverter.Converter.Production;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Klasse zur Ausgabe einer produktionsbezogenen Felddaten.
    /// </summary>
    public class ActivityFieldDataConverterField : ConverterFieldBase<ts_DataActivity>
    {
        private readonly string m_name; 

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityFieldDataConverterField"/> class.
        /// </summary>
        public ActivityFieldDataConverterField() : this("Fields")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityFieldDataConverterField"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ActivityFieldDataConverterField(string name)
        {
            this.m_name = name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name => this.m_name;

        /// <summary>
        /// Gets the WordSettings type.
        /// </summary>
        public override Type SettingsType => typeof(ProductionFieldDataConverterFieldSetting);

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description => string.Empty;

        /// <summary>
        /// Gets the WordSettings type.
        /// </summary>
        public override Type WordSettingsType => typeof(PersDataCategoryDataWordConverterFieldSettings);

        /// <summary>
        /// Get value of a item.
        /// </summary>
        /// <param name="activity">The resource assignment object</param>
        /// <param name="parameter">Settings of the ConverterCategoryField</param>
        /// <param name="settingsDictionary"></param>
        /// <returns>Return</returns>
        public override string GetValue(ts_DataActivity activity, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            HashSet<ts_DataProductionFieldTypes> fieldTypes;
            // Parameter
            if (parameter is ProductionFieldDataConverterFieldSetting fieldConverterSetting)
            {
                // Settings select field types by primary key; plain parameters select them by code
                // below.
                fieldTypes = this.GetFieldTypes(fieldConverterSetting);
            }
            else if (parameter is FieldConverterParameters param)
            {
                fieldTypes = this.GetFieldTypes(param);
            }
            else
            {
                // Unsupported parameter types render nothing.
                return string.Empty;
            }

            // Produktionsfelder raussuchen
            List<IProductionFieldData> productionFields;
            // Null means no field-type restriction, so every production field is taken.
            if (fieldTypes == null)
            {
                // Alle Felder
                productionFields = activity.Production.ProductionFields.Cast<IProductionFieldData>().ToList();
            }
            else
            {
                // Dtypengerechte Filterung auf die Felder
                productionFields = activity.Production.ProductionFields.Where(d => fieldTypes.Contains(d.ProductionFieldType))
                    .Cast<IProductionFieldData>().ToList();
            }

            // Activity values are filtered with the same field types as the production defaults so
            // both sides cover the same set.
            IEnumerable<ts_DataActivityProductionFieldData> items;
            if (fieldTypes == null)
            {
                // Alle Felder
                items = activity.ActivityProductionFields;
            }
            else
            {
                // Dtypengerechte Filterung auf die Felder
                items = activity.ActivityProductionFields.Where(f => fieldTypes.Contains(f.ProductionFieldType));
            }

            foreach (ts_DataActivityProductionFieldData entry in items)
            {
                // Activity entries whose type has undefined visibility are skipped, so the
                // production default for that type stays in place.
                if (entry.ProductionFieldType.IsVisibleIn != ts_DataProductionFieldTypes.FieldVisibility.Undefined)
                {
                    // Replaces the first production default of the same field type, so each type
                    // appears once with the activity value winning.
                    IProductionFieldData productionField = productionFields.FirstOrDefault(n => n.ProductionFieldType == entry.ProductionFieldType);
                    if (productionField != null)
                    {
                        productionFields.Remove(productionField);
                    }

                    // Added even when no default existed, so activity-only fields are output too.
                    productionFields.Add(entry);
                }
            }

            // Ordering by SortOverGroup happens after the merge, so replaced values keep their
            // configured position rather than appending at the end.
            ProductionFieldDataConverter converter = new ProductionFieldDataConverter(productionFields.OrderBy(n => n.ProductionFieldType.SortOverGroup).ToList());
            return Jalbeno.Core.FieldConverter.Tools.ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
        }

        /// <summary>
        /// Gets the field types.
        /// </summary>
        /// <param name="fieldConverterParameters">The field converter parameters. Wenn in der XSD der Teilnehmer diese Parameter enthält,
        /// werden nur diese Felddaten zurückgegeben.</param>
        [CanBeNull]
        private HashSet<ts_DataProductionFieldTypes> GetFieldTypes(FieldConverterParameters fieldConverterParameters)
        {
            IList<ts_DataProductionFieldTypes> categories = ts_evt.DataCache.GetDataByNames<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>(
                fieldConverterParameters.Item, (category, codes) => category.Code.EqualsAnyIC(codes));
            // A null lookup result becomes null here, which GetValue treats as "all fields".
            if (categories == null)
            {
                return null;
            }

            return categories.ToHashSet();
        }

        /// <summary>
        /// Gets the field types.
        /// </summary>
        /// <param name="converterFieldSettings">Die ConverterFieldSettings. Wenn in den Settings zu diesem XSD Teilnehmer gestzte Parameter vorhanden sind,
        /// werden nur diese Felddaten zurückgegeben.</param>
        private HashSet<ts_DataProductionFieldTypes> GetFieldTypes(ProductionFieldDataConverterFieldSetting converterFieldSettings)
        {
            // Unlike the parameter overload this never returns null, so settings always restrict
            // to the selected IDs.
            return ts_evt.DataCache
                .GetDataByPrimaryKeys<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>(converterFieldSettings.XmlSetting.ProductionFieldIds).ToHashSet();
        }
    }
}
