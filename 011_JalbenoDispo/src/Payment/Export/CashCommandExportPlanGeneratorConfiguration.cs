/*
 * Supplies the plan generator with field metadata for cash-command export plans by delegating to
 * one position converter created without data. The remaining members return fixed settings page
 * names, an empty filter summary, no settings controls and the plan's existing settings.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Payment.Export
{
    /// <inheritdoc cref="IPlanGeneratorConfiguration" />
    public class CashCommandExportPlanGeneratorConfiguration : IPlanGeneratorConfiguration<ts_DataCashCommandExportPlan>
    {
        private readonly CashCommandPositionConverter m_converter;
        

        public CashCommandExportPlanGeneratorConfiguration()
        {
            // The converter is built over a null position and advanced once with MoveNext here,
            // before any of the delegating methods below can query it.
            m_converter = new CashCommandPositionConverter((ICashCommandPosition)null);
            m_converter.MoveNext();
        }

        /// <inheritdoc />
        public string[] SettingsPages => new[]
        {
            "ColumnSettingsPage",
            "GeneralPlanSettingsPage",
            "ExportPlanSettingsPage"
        };

        /// <inheritdoc />
        public IDictionary<string, string> GetFieldNames()
        {
            return m_converter.GetFieldNamesAndDescriptions();
        }

        /// <inheritdoc />
        [CanBeNull]
        public IConverterField FindField(string contentPath)
        {
            return m_converter.FindField(contentPath);
        }

        /// <inheritdoc />
        public Type GetConditionType(string contentPath)
        {
            return m_converter.GetConditionType(contentPath);
        }

        /// <inheritdoc />
        public string GetFilterSummary(ts_DataPlanColumn column)
        {
            return String.Empty;
        }

        /// <inheritdoc />
        public string[] GetSettingsControlNames(ts_DataCashCommandExportPlan plan)
        {
            // Array.Empty returns a shared zero-length array, so each call avoids a new
            // allocation.
            return Array.Empty<string>();
        }

        /// <inheritdoc />
        public object CreateNewSettings(ts_DataCashCommandExportPlan plan, Zeitraum period)
        {
            // Returns the plan's own PlanSettings object instead of building a new one, and
            // ignores period; a null plan throws a NullReferenceException.
            return plan.PlanSettings;
        }
    }
}
