/*
 * Turns activity-based plan settings into document elements. It formats table cells (font,
 * borders, alignment, tab stops, width), builds cell content from column content fields through
 * the plan service, and creates header, additional body data and footer text by evaluating field
 * format strings with a converter. Before each string is evaluated, the converter is advanced once
 * with MoveNext, so the header, body-data and footer text each depend on how far the converter has
 * already moved. The only state is the three injected services.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;


namespace Jalbeno.Core.PlanGenerator
{

    public class ActivityBasedPlanGeneratorService : IActivityBasedPlanGeneratorService
    {
        /// <summary>
        /// Used only as the fallback source of conditions when a content field has no
        /// ConditionObjects.
        /// </summary>
        [NotNull] private readonly IActivityBasedPlanService m_activityBasedPlanService;

        /// <summary>
        /// Passed into the ActivityPlanGeneratorExtender that CreateContent builds for each call.
        /// </summary>
        [NotNull] private readonly IActivityService m_activityService;

        /// <summary>
        /// Creates the actual document elements for each content field.
        /// </summary>
        [NotNull] private readonly IPlanService m_planService;

        public ActivityBasedPlanGeneratorService(
            [NotNull] IActivityBasedPlanService activityBasedPlanService,
            [NotNull] IActivityService activityService,
            [NotNull] IPlanService planService)
        {
            m_activityBasedPlanService = activityBasedPlanService;
            m_activityService = activityService;
            m_planService = planService;
        }

        public void FormatCell(CellElement cellElement, PlanCellSettings settings)
        {
            var activityBasedPlanSetting = settings.PlanGeneratorSettings.Plan.PlanSettings;

            // Cloning first means all changes below apply to a copy, and the previously referenced
            // format object stays untouched.
            cellElement.Format = (TsFormat)cellElement.Format.Clone();

            cellElement.Format.Font = settings.PlanGeneratorSettings.Plan.PlanSettings.Font.GetFont();

            cellElement.Format.Indention = settings.Column.Indention;

            // Border order matters: every side starts black with the table style, day borders then
            // overwrite top and bottom inside multi-line cells, and NoBorders at the end removes
            // everything, including those day borders.
            cellElement.Format.Border.SetForAll(
                activityBasedPlanSetting.TableStyle.CellBorderStyle,
                System.Drawing.Color.Black,
                activityBasedPlanSetting.TableStyle.CellBorderWidth);

            cellElement.Format.HorizontalAlignment = settings.Column.Alignment;
            cellElement.IsTextWrapped = true;

            // Merged-row columns use the column's own vertical alignment and never get day
            // borders. Other cells use SpecialVerticalAlign.
            if (!settings.Column.MergeRows)
            {
                cellElement.Format.VerticalAlignment = settings.SpecialVerticalAlign;

                // For a three-row multi-line cell, the first row gets a day-style bottom border,
                // the middle row gets both top and bottom, and the last row gets only a top
                // border.
                if (settings.IsMultiLineCell)
                {
                    // Creates borders between multi-line file element
                    if (!settings.LastRowInMultiLine)
                    {
                        cellElement.Format.Border.Bottom.BorderStyle = activityBasedPlanSetting.DayBorderStyle;
                        cellElement.Format.Border.Bottom.Width = activityBasedPlanSetting.DayBorderWidth;
                    }

                    if (!settings.FirstRowInMultiLine)
                    {
                        cellElement.Format.Border.Top.BorderStyle = activityBasedPlanSetting.DayBorderStyle;
                        cellElement.Format.Border.Top.Width = activityBasedPlanSetting.DayBorderWidth;
                    }
                }
            }
            else
            {
                cellElement.Format.VerticalAlignment = settings.Column.VerticalAlign;
            }

            // Tab stops are appended to any already on the cell, one for each column tabulator.
            foreach (var tabulator in settings.Column.Tabulators)
            {
                cellElement.Tabstops.Add(CreateTabStop(tabulator, settings.Column));
            }

            if (settings.Column.NoBorders)
            {
                cellElement.Format.Border.SetForAll(TsBorder.TsBorderStyle.None, System.Drawing.Color.Empty, 0);
            }

            // The width always comes from the column, whatever NoBorders or MergeRows are set to.
            cellElement.Width = settings.Column.ColumnWidth;
        }

        public void AlignChildelementsWithCell(CellElement cellElement)
        {
            /*
             * In case both the cell and the childelements uses Justify the last line 
             * of text will be considered to be 100% full, thus not aligned correctly.
             * Using child.HorizontalAlignment = left and cell.HorizontalAlignment = justify
             * ensures correct alignment while still using the justify alignment.
             **/

            var align = cellElement.Format.HorizontalAlignment;
            // For a justified cell the children are set to left, as the comment above
            // describes; every other alignment is copied onto all child elements.
            if (align == Jalbeno.Framework.Enums.HAlign.Justified)
            {
                align = Jalbeno.Framework.Enums.HAlign.Left;
            }

            foreach (var childElement in cellElement.ChildElements)
            {
                childElement.Format.HorizontalAlignment = align;
            }
        }

        /// <summary>
        /// Returns the elements for all content fields in order. Empty input gives an empty list,
        /// null fields are skipped, and null element results from the plan service add nothing.
        /// </summary>
        public IList<IElement> CreateContent<T>(
            IEnumerable<ts_DataPlanColumnContent> contents,
            PlanGenerationSettings settings,
            IConverter<T> converter,
            TsDocument doc,
            bool noDate)
        {
            var retVal = new List<IElement>();

            if (noDate)
            {
                // With noDate set, fields whose ContentPath matches "date" through EqualsIC are
                // filtered out before the loop.
                contents = contents.Where(n => !(n.ContentPath.EqualsIC("date")));
            }

            // A single extender is shared by every field in this call.
            var activityPlanGeneratorExtender = new ActivityPlanGeneratorExtender(m_activityService, settings);

            foreach (ts_DataPlanColumnContent field in contents)
            {
                if(field == null)
                {
                    continue;
                }

                // Date fields get a fresh font with bold, italic and strikeout explicitly False
                // instead of the field's own FontInfo.
                var dateFont = new FontInfo
                {
                    Bold = DefaultBoolean.False,
                    Strikeout = DefaultBoolean.False,
                    Italic = DefaultBoolean.False
                };

                // Conditions prefer the objects prepared by the document builder's Configure step
                // and otherwise come from the plan service for this converter.
                var content = new PlanContent
                {
                    CharsNotContentAddicted = field.CharsNotContentAddicted,
                    ContainsHtml = field.ContainsHtml,
                    ContentFormat = field.ContentFormat,
                    ContentSettings = field.ConverterSettings,
                    ContentPath = field.ContentPath,
                    FontInfo = field.ContentPath.EqualsIC("date") ? dateFont : field.FontInfo,
                    Conditions = field.ConditionObjects ?? m_activityBasedPlanService.GetCondition(field, converter),
                    LayoutSettings = field.Settings,
                    Indention = field.Column.Indention
                };

                var elements = m_planService.CreateElements(
                    content,
                    converter,
                    doc,
                    activityPlanGeneratorExtender,
                    settings.Plan);

                if (elements != null)
                {
                    retVal.AddRange(elements);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Maps the tabulator alignment onto a tab stop alignment, and any value not matched stays
        /// Left.
        /// </summary>
        private static Tabstop CreateTabStop(PlanColumnTabulator tabulator, ts_DataPlanColumn planCol)
        {
            TabstopAlignment alignment = TabstopAlignment.Left;

            switch (tabulator.Alignment)
            {
                case System.Windows.Forms.HorizontalAlignment.Center:
                    alignment = TabstopAlignment.Center;
                    break;
                case System.Windows.Forms.HorizontalAlignment.Right:
                    alignment = TabstopAlignment.Right;
                    break;
                case System.Windows.Forms.HorizontalAlignment.Left:
                    alignment = TabstopAlignment.Left;
                    break;
            }

            double tabstopPosition = tabulator.Position;
            // An OnCellEnd position is measured from the right edge of the column. For example,
            // ColumnWidth 50 and Position 5 give a tab stop at 45.
            if (tabulator.OnCellEnd)
            {
                tabstopPosition = planCol.ColumnWidth - tabulator.Position;
            }

            return new Tabstop(tabstopPosition, alignment, tabulator.FillCharacter);
        }

        public IElement CreateDocumentHeader(ts_DataActivityBasedPlanBase plan, TsDocument doc, IConverter converter)
        {
            HeaderElement header = new HeaderElement(doc);
            // When the plan has no base font, a default FontInfo is used before it is combined
            // with HeaderFont.
            var headerSettings = plan.PlanSettings.Font ?? new FontInfo();

            headerSettings = headerSettings.CreateInfo(plan.PlanSettings.HeaderFont);

            var headerFormat = new TsFormat();
            headerFormat.Font = headerSettings.GetFont();

            // All three header fields share one TsFormat instance. Each goes through
            // CreatePeriodFormatString, so the converter advances once before Field1, again before
            // Field2 and again before Field3.
            var field1 = new TextElement(doc, CreatePeriodFormatString(converter, plan.Field1)) { Format = headerFormat };
            header.Left.Add(field1);

            var field2 = new TextElement(doc, CreatePeriodFormatString(converter, plan.Field2)) { Format = headerFormat };
            header.Middle.Add(field2);

            var field3 = new TextElement(doc, CreatePeriodFormatString(converter, plan.Field3)) { Format = headerFormat };
            header.Right.Add(field3);

            return header;
        }

        public IElement CreateDocumentAdditionalBodyData(ts_DataActivityBasedPlanBase plan, TsDocument doc, IConverter converter)
        {
            // Combines the plan font with AdditionalBodyDataFont; Font is used here without a
            // fallback.
            var footerSettings = plan.PlanSettings.Font.CreateInfo(plan.PlanSettings.AdditionalBodyDataFont);

            // The converter is advanced once before Field5 is evaluated, matching the header
            // behaviour.
            converter.MoveNext();
            var field5 = new TextElement(doc, converter.EvaluateString(plan.Field5)) { Format = { Font = footerSettings.GetFont() } };

            return field5;
        }

        public void CreateDocumentFooter(ts_DataActivityBasedPlanBase plan, IConverter converter, TsDocument doc)
        {
            if (plan.PlanSettings.UseDefaultFooter)
            {
                // The default footer comes from an IDocumentBuilder resolved from the dependency
                // container, not from an injected service.
                var builder = Core.InversionOfControl.Dependency.Resolve<IDocumentBuilder>();
                builder.SetFooterDefault(doc);
            }

            // Field4 is added to the middle of the footer only when it is non-empty, and a footer
            // element is created first if none exists.
            if (!string.IsNullOrEmpty(plan.Field4))
            {
                if (doc.Footer == null)
                {
                    doc.Footer = new FooterElement(doc);
                }
                var footerSettings = plan.PlanSettings.Font.CreateInfo(plan.PlanSettings.FooterFont);

                doc.Footer.Middle.Add(new TextElement(doc, CreatePeriodFormatString(converter, plan.Field4)));
                doc.Footer.Format.Font = footerSettings.GetFont();
            }

            // Reapplies the footer font whenever a footer exists, so a default footer without
            // Field4 also receives the plan's footer font.
            if(doc.Footer != null)
            {
                doc.Footer.Format.Font = plan.PlanSettings.Font.CreateInfo(plan.PlanSettings.FooterFont).GetFont();
            }
        }

        /// <summary>
        /// Advances the converter once, then evaluates the format string against its current
        /// position.
        /// </summary>
        private static string CreatePeriodFormatString(IConverter converter, string format)
        {
            converter.MoveNext();
            return converter.EvaluateString(format);
        }
    }
}
