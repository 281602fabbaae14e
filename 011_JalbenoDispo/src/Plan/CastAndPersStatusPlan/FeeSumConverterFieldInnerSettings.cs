/*
 * Settings object for a property grid, with localized captions, a filter list of maturity cost
 * types and a boolean CountItems flag.
 */
using System;
using System.ComponentModel;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Dispo.Plan.CastAndPersStatusPlan
{
    public class FeeSumConverterFieldInnerSettings
    {
        public FeeSumConverterFieldInnerSettings()
        {
            // Created here, so a new instance starts with an empty list rather than null.
            this.MaturityCostTypes = new CollectionWithFunctions<MaturityCostType>();
        }
        /// <summary>
        /// The editor and converter are named by type string, so they are resolved by name from
        /// TS_Framework.Forms at runtime.
        /// </summary>
        [
            LocalizedDisplayName("MaturityCostType_Caption"),
            LocalizedCategory("Filter"),
            Editor(
                "Jalbeno.Framework.Forms.GenericEnumListUIEditor<MaturityCostType>, TS_Framework.Forms",
                typeof(System.Drawing.Design.UITypeEditor)),
            TypeConverter(
                "Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<MaturityCostType>, TS_Framework.Forms")
        ]
        public CollectionWithFunctions<MaturityCostType> MaturityCostTypes { get; set; }

        [
            TypeConverter(typeof(LocalizedBooleanConverter)),
            LocalizedDisplayName("CountItems_Caption"),
            LocalizedDescription("CountItems_Description")
        ]
        public Boolean CountItems { get; set; }
    }
}
