/*
 * Inner settings for resource field data output. They add a group name filter and a set of
 * resource field type ids to the dynamic list inner settings.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields.Resource
{
    using Jalbeno.Core.Localization;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Converter;

    public class ResourceFieldDataConverterFieldInnerSetting : DynamicListConverterFieldInnerSettings
    {
        public ResourceFieldDataConverterFieldInnerSetting()
        {
            // The id collection is created here, so it is not null after construction unless the
            // setter replaces it. Both functions passed in convert an id to its string form.
            ResourceFieldTypeIds = new((a) => a.ToString(), (a) => a.ToString());
        }

        /// <summary>
        /// Group name that entries must match; null or empty means no group filtering.
        /// </summary>
        public string GroupFilter { get; set; }

        /// <summary>
        /// Gets or sets the Item Ids.
        /// </summary>
        [LocalizedDisplayName(nameof(CoreResourceKeys.ResourceFieldDataConverterFieldInnerSetting_ProductionFieldIds_DisplayName))]
        [LocalizedCategory("Filter")]
        [System.ComponentModel.Editor("Jalbeno.Core.Forms.UiEditors.ResourceFieldTypeUIEditor, TelveTix.Forms", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverterAttribute("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, BeldeRen.Forms")]
        public CollectionWithFunctions<int> ResourceFieldTypeIds { get; set; }
    }
}
