/*
 * Outputs a production's field data, optionally limited to selected field types. GetValue builds a
 * set of field types: from the ids in a ProductionFieldDataConverterFieldSetting through
 * GetDataByPrimaryKeys, or from the names in FieldConverterParameters through GetDataByNames. It
 * then orders the production's fields by their type's SortOverGroup, keeps those whose type is in
 * the set, and formats them with a ProductionFieldDataConverter through ConverterTools.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Converter.Production;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using System;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class ProductionFieldDataConverterField : ConverterFieldBase<ts_DataProduction>
    {
        private readonly string m_name;

        /// <summary>
        /// The parameterless form registers the field under the name "Fields".
        /// </summary>
        public ProductionFieldDataConverterField()
            : this("Fields")
        {
        }

        public ProductionFieldDataConverterField(string name)
        {
            m_name = name;
        }

        public override string Name
        {
            get { return m_name; }
        }

        public override Type SettingsType
        {
            get { return typeof(ProductionFieldDataConverterFieldSetting); }
        }

        public override string Description
        {
            get { return string.Empty; }
        }

        public override Type WordSettingsType
        {
            get { return typeof(PersDataCategoryDataWordConverterFieldSettings); }
        }

        public override string GetValue(ts_DataProduction production, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            HashSet<ts_DataProductionFieldTypes> fieldTypes;
            // Any other parameter type yields an empty string without reading the production.
            if (parameter is ProductionFieldDataConverterFieldSetting converterFieldSettings)
                fieldTypes = GetFieldTypes(converterFieldSettings);
            else if (parameter is FieldConverterParameters fieldConverterParameters)
                fieldTypes = GetFieldTypes(fieldConverterParameters);
            else
                return string.Empty;

            List<IProductionFieldData> fieldList;
            // A null set, which the FieldConverterParameters path gives when the name lookup
            // returns null, lets every field through, while an empty set lets none through.
            // Example: fields whose types have SortOverGroup 2, 1 and 3, with only the first and
            // third types in the set, come out as the 2 field followed by the 3 field.
            if (fieldTypes == null) //jedes Feld überprüfen
                fieldList = production.ProductionFields.Cast<IProductionFieldData>().OrderBy(n => n.ProductionFieldType.SortOverGroup).ToList();
            else //nur angegebene Typen durchlaufen
                fieldList = production.ProductionFields.Cast<IProductionFieldData>().OrderBy(n => n.ProductionFieldType.SortOverGroup).Where(d => fieldTypes.Contains(d.ProductionFieldType)).ToList();

            var fieldConverter = new ProductionFieldDataConverter(fieldList);
            return ConverterTools.GetValueViaConverterFieldSetting(parameter, fieldConverter);
        }

        [CanBeNull]
        private HashSet<ts_DataProductionFieldTypes> GetFieldTypes(FieldConverterParameters fieldConverterParameters)
        {
            // Item is matched against each type's Code with EqualsAnyIC. The null-conditional
            // keeps a null lookup result null, and GetValue treats null as no restriction.
            var fieldTypes = ts_evt.DataCache.GetDataByNames<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>(fieldConverterParameters.Item, (category, codes) => category.Code.EqualsAnyIC(codes));
            return fieldTypes?.ToHashSet();
        }

        private HashSet<ts_DataProductionFieldTypes> GetFieldTypes(ProductionFieldDataConverterFieldSetting converterFieldSettings)
        {
            // Looks the types up by the primary keys in XmlSetting.ProductionFieldIds; any type
            // returned more than once appears only once in the set.
            return ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataProductionFieldTypes_C, ts_DataProductionFieldTypes>(converterFieldSettings.XmlSetting.ProductionFieldIds).ToHashSet();
        }
    }
}
