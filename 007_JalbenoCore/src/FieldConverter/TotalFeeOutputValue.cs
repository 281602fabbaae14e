/*
 * Selects which part of a total fee is output: fee, foreigner tax, Soli or net.
 */
using System;

namespace Jalbeno.Core.FieldConverter
{
    [Serializable]
    public enum TotalFeeOutputValue
    {
        Fee = 0,
        ForeignerTax,
        Soli,
        Net
    }
}
