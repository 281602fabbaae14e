using System;

using System.Collections.Generic;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.PlanGenerator
{
    /// <summary>
    /// Provides configuration settings on an assembly/module-level
    /// </summary>
    public interface IPlanGeneratorConfiguration
    {
        /// <summary>
        /// Provides the list of custom user-control names that will be used during the plan settings of the
        /// given assembly/module
        /// </summary>
        string[] SettingsPages { get; }

        /// <summary>
        /// Provides the name of the control used in the property-listview for the given field
        /// </summary>
        /// <returns>A dictionary with the converter field path and the control name</returns>
        IDictionary<string, string> GetFieldNames();

        /// <summary>
        /// Tries to locate any converterfield distributed across all <see cref="IConverter"/>-instances
        /// that match the given converter-path
        /// </summary>
        /// <param name="contentPath"></param>
        /// <returns></returns>
        [CanBeNull]
        IConverterField FindField(string contentPath);


        /// <summary>
        /// Returns the most significant type of the data being evaluated by the given contentPath
        /// </summary>
        /// <returns></returns>
        [CanBeNull]
        Type GetConditionType(string contentPath);

        /// <summary>
        /// Unlike FindField and GetConditionType, this is not marked CanBeNull.
        /// </summary>
        string GetFilterSummary(ts_DataPlanColumn column);
    }

    /// <summary>
    /// Provides configuration settings on an assembly/module-level
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IPlanGeneratorConfiguration<in T> : IPlanGeneratorConfiguration where T : ts_DataPlanLayout
    {
        /// <summary>
        /// Provides the list of the control-names for the given plan layout type
        /// </summary>
        /// <param name="plan"></param>
        /// <returns></returns>
        string[] GetSettingsControlNames(T plan);

        /// <summary>
        /// Returns an instance of type <see cref="PlanReportingSettings"/> to be used with the given assembly
        /// </summary>
        /// <param name="plan"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        [CanBeNull]
        object CreateNewSettings(T plan, Zeitraum period);
    }
}
