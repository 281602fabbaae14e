using System.ComponentModel;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.OrderedPropertyGrid;

namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    ///     Cash commands remark settings
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [System.Xml.Serialization.XmlRoot]
    public class CashCommandRemarksSettings
    {
        /// <summary>
        /// List of department ids (or null) to filter, separated by comma.
        /// </summary>
        [PropertyOrder(0)]
        [LocalizedDisplayName("CashCommandRemarksSettings_DepartmentIds")]
        [LocalizedDescription("CashCommandRemarksSettings_DepartmentIds_Description")]
        public string DepartmentIds { get; set; }

        /// <summary>
        ///     Modules to filter
        /// </summary>
        [PropertyOrder(10)]
        [LocalizedDisplayName("CashCommandRemarksSettings_FilterByModules")]
        public ts_Module FilterByModules { get; set; }

        /// <summary>
        ///     true, if the remark only applies for replacement bookings, false for non replacement bookings, null if it does not matter
        /// </summary>
        [PropertyOrder(20)]
        [LocalizedDisplayName("CashCommandRemarksSettings_FilterByIsReplacement")]
        public bool? FilterByIsReplacement { get; set; }

        /// <summary>
        ///     Remark value for the remark
        /// </summary>
        [PropertyOrder(30)]
        [LocalizedDisplayName("CashCommandRemarksSettings_RemarkValue")]
        public string RemarkValue { get; set; }

        /// <inheritdoc />
        [LocalizationRequired(false)]
        public override string ToString()
        {
            // Builds a short summary of the set filters, leaving out empty ones. With no filters
            // and no remark, the result is an empty string.
            var res = string.Empty;

            if (FilterByModules != ts_Module.None)
            {
                // The label texts are fixed and are not localized.
                res = res.AddWithSpace("Modul: " + FilterByModules.ConvertToString());
            }

            if (!string.IsNullOrWhiteSpace(DepartmentIds))
            {
                res = res.AddWithSpace("DepartmentIds: " + DepartmentIds);
            }

            if (FilterByIsReplacement.HasValue)
            {
                res = res.AddWithSpace("IsReplacement: " + FilterByIsReplacement.Value);
            }

            if (!string.IsNullOrWhiteSpace(RemarkValue))
            {
                res = res.AddWithSpace("RemarkValue: " + RemarkValue);
            }

            return res;
        }
    }
}
