/*
 * Copies plan layouts, their columns and column fields, and lists plans together with edit rights.
 * CopyCompletePlan calls CopyCompleteColumn for each column. CopyCompleteColumn uses
 * CopyPlanColumn for the column itself and CopyColumnContents for its body and footer fields, then
 * points each copy at its new owner. Tabulators and font info are rebuilt, while the stage and
 * node lists are new lists holding the same items as the source's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Plan
{
    public partial class ActivityBasedPlanService
    {
        /// <summary>
        /// Copies a column's format and filters, without its fields.
        /// </summary>
        [NotNull]
        public ts_DataPlanColumn CopyPlanColumn([NotNull] ts_DataPlanColumn source)
        {
            // The copy keeps source.Plan, and CopyCompletePlan replaces it with the target.
            // Tabulators are rebuilt one by one, so changing one in the copy leaves the source's
            // tabulator unchanged.
            return new ts_DataPlanColumn
            {
                Plan = source.Plan,
                Sort = source.Sort,
                ColumnHeader = source.ColumnHeader,
                ColumnWidth = source.ColumnWidth,
                Function = source.Function,
                FontInfo = source.FontInfo?.CreateInfo(null),
                Alignment = source.Alignment,
                VerticalAlign = source.VerticalAlign,
                Indention = source.Indention,
                NoBorders = source.NoBorders,
                MergeRows = source.MergeRows,
                AppointmentSeperator = source.AppointmentSeperator,
                UseTextFields = source.UseTextFields,
                UsedSystemDayBasedColors = source.UsedSystemDayBasedColors,
                Tabulators = source.Tabulators.Select(t => new PlanColumnTabulator { Alignment = t.Alignment, Position = t.Position, OnCellEnd = t.OnCellEnd, FillCharacter = t.FillCharacter }).ToList(),
                Stages = source.Stages.ToList(),
                NegateLocationFilter = source.NegateLocationFilter,
                StageNodes = source.StageNodes.ToList(),
                CategoryNodes = source.CategoryNodes.ToList(),
                NoPrintStages = source.NoPrintStages.ToList(),
                OrderByStage = source.OrderByStage,
                ProductionStageFilter = source.ProductionStageFilter,
                ProductionPlanFilter = source.ProductionPlanFilter,
                FilterStyle = source.FilterStyle,
                TimeOfDayStartFilter = source.TimeOfDayStartFilter,
                TimeOfDayEndFilter = source.TimeOfDayEndFilter,
                IsColumnWithoutActivities = source.IsColumnWithoutActivities,
                Condition = source.Condition,
            };
        }

        /// <summary>
        /// Copies a column with the fields of its body and footer.
        /// </summary>
        [NotNull]
        public ts_DataPlanColumn CopyCompleteColumn(ts_DataPlanColumn source)
        {
            // Layout and Footer of the fresh column start empty here and are filled only by the
            // two loops below.
            var column = CopyPlanColumn(source);
            // With false, CopyColumnContents supplies the body fields, which go to Layout.
            foreach (var content in CopyColumnContents(source, false))
            {
                // The field is pointed at the new column before being added, so it belongs to the
                // copy and not to the column it was copied from.
                content.Column = column;
                column.Layout.Add(content);
            }
            // With true, CopyColumnContents supplies the footer fields, which go to Footer.
            foreach (var content in CopyColumnContents(source, true))
            {
                content.Column = column;
                column.Footer.Add(content);
            }
            return column;
        }

        /// <summary>
        /// Gives the target the source's settings, free texts, template and columns (copies of them).
        /// </summary>
        public void CopyCompletePlan([NotNull] ts_DataPlanLayout source, [NotNull] ts_DataPlanLayout target)
        {
            // These values are assigned as they are, not cloned, so any object they hold is shared
            // by both layouts.
            target.SettingsData = source.SettingsData;
            target.TemplateId = source.TemplateId;
            target.Field1 = source.Field1;
            target.Field2 = source.Field2;
            target.Field3 = source.Field3;
            target.Field4 = source.Field4;
            target.Field5 = source.Field5;

            // The target's earlier columns are dropped, so afterwards it has exactly the source's
            // columns, in the source's order.
            target.PlanCols.Clear();
            foreach (var column in source.PlanCols)
            {
                var copy = CopyCompleteColumn(column);
                // This is needed because CopyPlanColumn left the copy pointing at the source's
                // plan.
                copy.Plan = target;
                target.PlanCols.Add(copy);
            }
        }

        /// <summary>
        /// The activity-based plans with, for each, whether the user may edit it.
        /// </summary>
        public IEnumerable<Tuple<ts_DataPlanLayout, bool>> GetSchedulesForUser([NotNull] ts_DataUser user)
        {
            // A plan without an owner group is marked as not editable without asking the
            // permission service. ToList runs the permission checks once, here, instead of on
            // every enumeration.
            return GetSchedulesWithDayily()
                .Select(plan => Tuple.Create(plan, plan.OwnerGroup != null && m_planPermissionsSettingsService.IsUserAllowedToEditPlan(user, plan.OwnerGroup)))
                .ToList();
        }

        /// <summary>
        /// Copies a field of a column (its column stays the source's until the caller sets another).
        /// </summary>
        public ts_DataPlanColumnContent CopyPlanColumnContent([NotNull] ts_DataPlanColumnContent source)
        {
            // The new field keeps the source's column until the caller changes it. Only IsFooter
            // and HorizontalAlignment are carried into the new settings object, and the font info
            // is rebuilt through CreateInfo.
            return new ts_DataPlanColumnContent(source.Column, source.ContentPath)
            {
                Sort = source.Sort,
                ContentFormat = source.ContentFormat,
                ConverterSettings = source.ConverterSettings,
                FontInfo = source.FontInfo?.CreateInfo(null),
                Condition = source.Condition,
                CharsNotContentAddicted = source.CharsNotContentAddicted,
                ContainsHtml = source.ContainsHtml,
                Settings = new ts_DataPlanColumnContent.ContentLayoutSettings
                {
                    IsFooter = source.Settings.IsFooter,
                    HorizontalAlignment = source.Settings.HorizontalAlignment,
                },
            };
        }
    }
}
