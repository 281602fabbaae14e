/*
 * Byte-backed statuses with LocalizedEnumConverter; no member equals 0, so default(eStatusStatus)
 * names none.
 */
using System.ComponentModel;
using Jalbeno.DataTypes.Tools;

namespace Jalbeno.DataTypes.Enums
{
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum eStatusStatus : byte
    {
        inquiry = 0x03,
        request = 0x05,
        conditionally = 0x07,
        approved =  0x0A,
        WithCertificate = 0x0B,
        WithoutCertificate = 0x0C,
        absent = 0x0F,
        /// <summary>
        /// 0x69 is 105, above rejected's 0x64 (100).
        /// </summary>
        canceled = 0x69,
        rejected = 0x64,
    }
}
