/*
 * Holds the filter of requested production field ids for ProductionFieldDataConverter. It is shown
 * in a property grid with localized captions, a custom editor and a counting type converter, the
 * last two named by type strings.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// Settings of <see cref="Converter.Production.ProductionFieldDataConverter"/>.
    /// </summary>
    [XmlRoot]
    public class ProductionFieldDataConverterFieldInnerSetting
    {
        public ProductionFieldDataConverterFieldInnerSetting()
        {
            // Starts with an empty id collection; both function arguments turn an id into its
            // ToString text, so 42 becomes "42".
            ProductionFieldIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString());
        }

        /// <summary>
        /// Gets or sets a list of requested production field ids.
        /// </summary>
        [LocalizedDisplayName("ProductionFieldDataConverterFieldInnerSetting_ProductionFieldIds_DisplayName")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.ProductionFieldTypeUIEditor, TelveTix.Forms", typeof (UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> ProductionFieldIds { get; set; }
    }
}
