/*
 * Builds plan layouts by adding columns with a header and width, and by adding field content
 * entries to a column.
 */
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core;

public class EmptyListCreator : IEmptyListCreator
{
    readonly Jalbeno.Framework.Converter.Interfaces.IConverterFieldSettingsSerializerService m_serializerService;

    public EmptyListCreator()
    {
        m_serializerService = ConverterTools.ConverterFieldSettingsSerializerService;
    }

    public ts_DataPlanColumn CreateColumn(ts_DataPlanLayout plan, string header, int width)
    {
        // The plan's column collection creates the column from the header; the width is set
        // afterwards.
        var col = plan.PlanCols.Add(header);
        col.ColumnWidth = width;
        return col;
    }

    public ts_DataPlanColumnContent CreateContent(ts_DataPlanColumn col, string fieldname)
    {
        // Content goes into the column's own layout, keyed by the field name.
        var content = col.Layout.Add(fieldname);
        return content;
    }
}
