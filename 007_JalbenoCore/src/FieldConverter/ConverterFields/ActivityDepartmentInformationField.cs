/*
 * Renders department information for one activity. The wanted department ids come from typed
 * settings or from a pipe-separated parameter item. The matching departments are loaded from the
 * data cache and each is paired with the activity's own detail record for that department. The
 * resulting list is rendered through an ActivityDepartmentInformationConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class ActivityDepartmentInformationField : ConverterFieldBase<ts_DataActivity>
    {
        public ActivityDepartmentInformationField(string name, string description)
        {
            // Name and Description are get-only auto-properties, so this constructor is the only
            // place they are set.
            Name = name;
            Description = description;
        }

        /// <inheritdoc />
        public override string Name { get; }

        public override Type SettingsType => typeof(ActivityDepartmentInformationFieldSettings);

        public override string GetValue(ts_DataActivity activity, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            #region DepartmentIds einlesen

            var departmentIds = new List<int>(0);

            // Typed settings with a non-null id list take precedence, then the parameter item.
            // With neither, the id list stays empty.
            if (parameter is ActivityDepartmentInformationFieldSettings setting && setting.XmlSettings.DepartmentIds != null)
            {
                departmentIds = setting.XmlSettings.DepartmentIds;
            }
            else if (parameter is FieldConverterParameters fieldConverterParameters && !string.IsNullOrEmpty(fieldConverterParameters.Item))
            {
                // Example: Item "3| 7" becomes [3, 7]. int.Parse throws FormatException for any
                // part that is not an integer, including the empty part in "3||7".
                departmentIds = fieldConverterParameters.Item.Split('|').Select(i => int.Parse(i.Trim())).ToList();
            }
            #endregion

            var businessUnits = new List<ActivityDepartmentInformation>(departmentIds.Count);
            foreach (var ts_DataDepartment in ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataDepartment_C, ts_DataDepartment>(departmentIds))
            {
                // This is null when the activity has no detail record for the department, and the
                // null is passed on as is.
                var businessUnit = activity.DepartmentDetails.FirstOrDefault(di => di.DepartmentId == ts_DataDepartment.DepartmentId);
                // Each entry gets its own Lazy, so the service is resolved from the container only
                // when that entry's Value is first read.
                businessUnits.Add(new ActivityDepartmentInformation(new Lazy<IActivityDepartmentInformationService>(() => Dependency.Resolve<IActivityDepartmentInformationService>()), activity, ts_DataDepartment, businessUnit));
            }

            var converter = new ActivityDepartmentInformationConverter(businessUnits);
            // Unlike the sibling fields, the parameter is handed over as it came, without
            // branching on its runtime type.
            return ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
        }

        /// <inheritdoc cref="ConverterFieldBase{T}.Description"/>
        public override string Description { get; }
    }
}
