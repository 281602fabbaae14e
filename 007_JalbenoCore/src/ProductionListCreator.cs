/*
 * Builds plan layout columns and their contents. CreateColumn adds a column with a header and
 * width, and CreateContent adds a named field entry to a column's body or footer. The date, times
 * and overlapping-production helpers each add a body entry under a fixed field name. They then
 * store that entry's converter setting as a string produced by the converter field settings
 * serializer. The serializer is taken once, when the instance is built.
 */
using Jalbeno.DataClasses;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Xml;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Settings;

namespace Jalbeno.Core
{
    public class ProductionListCreator : IProductionListCreator
    {
        private readonly IConverterFieldSettingsSerializerService m_serializerService;

        public ProductionListCreator()
        {
            // The serializer comes from ConverterTools once and is reused for every content this
            // instance creates.
            m_serializerService = ConverterTools.ConverterFieldSettingsSerializerService;
        }

        public ts_DataPlanColumn CreateColumn(ts_DataPlanLayout plan, string header, int width)
        {
            var col = plan.PlanCols.Add(header);
            col.ColumnWidth = width;
            return col;
        }

        /// <summary>
        /// With footer false, the entry goes to the column's Layout list; with footer true, it goes
        /// to Footer. The field name is used as given.
        /// </summary>
        public ts_DataPlanColumnContent CreateContent(ts_DataPlanColumn col, string fieldname, bool footer = false)
        {
            if (footer)
                return col.Footer.Add(fieldname);
            return col.Layout.Add(fieldname);
        }

        public ts_DataPlanColumnContent CreateDateContent(ts_DataPlanColumn col, string format)
        {
            // The helper methods never pass footer, so their contents always land in the column
            // body.
            var colCont = CreateContent(col, "date");
            var setting = new DynamicDateTimeConverterFieldSetting
            {
                XmlSetting = new DynamicDateTimeConverterFieldInnerSetting
                {
                    DateTimeFormat = format
                }
            };
            // The declared setting type is passed along with the object. The resulting string
            // replaces any converter settings the content already had.
            colCont.ConverterSettings = m_serializerService.GetSettingsString(setting, typeof(DynamicDateTimeConverterFieldSetting));
            return colCont;
        }

        public ts_DataPlanColumnContent CreateTimesContent(ts_DataPlanColumn col, ts_TimeFormat format)
        {
            var colCont = CreateContent(col, "times");
            var setting = new DateTimeFormatConverterFieldSetting
            {
                XmlSetting = new DateTimeFormatConverterFieldInnerSetting
                {
                    TimeFormat = format
                }
            };
            colCont.ConverterSettings = m_serializerService.GetSettingsString(setting, typeof(DateTimeFormatConverterFieldSetting));
            return colCont;
        }

        /// <summary>
        /// fieldformat goes into ContentFormat unchanged. allSeasons is inverted into
        /// OnlyActSeason, so passing true stores OnlyActSeason = false.
        /// </summary>
        public ts_DataPlanColumnContent CreateProductionOverlappingContent(ts_DataPlanColumn col, string fieldformat, bool allSeasons)
        {
            var colCont = CreateContent(col, "OverlappingCast");
            colCont.ContentFormat = fieldformat;
            var setting = new ProductionNoConverterFieldSetting()
            {
                XmlSettings = new ProductionNoConverterFieldInnerSetting
                {
                    OnlyActSeason = !allSeasons
                }
            };
            colCont.ConverterSettings = m_serializerService.GetSettingsString(setting, typeof(ProductionNoConverterFieldSetting));
            return colCont;
        }
    }
}
