using System.ComponentModel;
using Jalbeno.DataTypes.Tools;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataTypes.Enums
{
    /// <summary>
    /// Ordering comes from a comparer found by its type name string, so renaming that class or
    /// assembly breaks the lookup.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    [EnumOrder(comparer: EnumOrdering.useCustom, CustomComparerName = "Jalbeno.DataTypes.Tools.ActivityStatusEnumComparer, TS_DataTypes")]
    public enum ts_AuffStatus : short
    {
        //Auftragsstati:
        /// <summary>
        /// Externe Absage.
        /// </summary>
        canceledExtern = -3,

        /// <summary>
        /// Absage auf Anfrage.
        /// </summary>
        canceledrequest = -2,

        /// <summary>
        /// Abgesagt.
        /// </summary>
        canceled = -1,

        /// <summary>
        /// Anfrage.
        /// </summary>
        request = 2,

        /// <summary>
        /// Optional.
        /// </summary>
        optional = 4,

        /// <summary>
        /// Unbestätigt.
        /// </summary>
        unconfirmed = 6,

        /// <summary>
        /// Normal.
        /// </summary>
        normal = 10,

        /// <summary>
        /// Fest.
        /// </summary>
        @fixed = 15,
    }
}
