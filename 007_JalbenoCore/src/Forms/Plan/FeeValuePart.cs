/*
 * Combinable flags naming parts of a fee value; All is 255, so it covers value, tax, agency,
 * agency tax and dues.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Forms.Plan
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    [Flags]
    public enum FeeValuePart
    {
        Value = 1,
        Tax = 2,
        Agency = 4,
        AgencyTax = 8,

        Dues = 16,

        All = 255
    }
}
