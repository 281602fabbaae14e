/*
 * Builds the parts of an activity-based plan document inside a TsDocument. CreateContent turns
 * plan column contents into elements through a typed converter, and the header, footer and
 * additional body data are built from the plan and a converter. FormatCell applies cell settings,
 * and AlignChildelementsWithCell positions a cell's child elements.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core.PlanGenerator
{
    public interface IActivityBasedPlanGeneratorService
    {
        IList<IElement> CreateContent<T>(IEnumerable<ts_DataPlanColumnContent> contents, PlanGenerationSettings settings, IConverter<T> converter, 
            TsDocument doc, bool noDate);

        void FormatCell(CellElement cellElement, PlanCellSettings settings);

        /// <summary>
        /// Aligns childeelements inside the cell
        /// </summary>
        void AlignChildelementsWithCell(CellElement cellElement);

        /// <summary>
        /// Creates the document header
        /// </summary>
        IElement CreateDocumentHeader(ts_DataActivityBasedPlanBase plan, TsDocument doc, IConverter converter);

        /// <summary>
        /// Creates the footer/footnote of the document
        /// </summary>
        void CreateDocumentFooter(ts_DataActivityBasedPlanBase plan, IConverter converter, TsDocument doc);

        /// <summary>
        /// Returns a single element holding extra body data built from the plan.
        /// </summary>
        IElement CreateDocumentAdditionalBodyData(ts_DataActivityBasedPlanBase plan, TsDocument doc, IConverter conv);
    }
}
