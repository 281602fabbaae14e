/*
 * Byte-backed communication kinds; the hex values equal 0, 10, 20, 50 and 60 in decimal.
 */
using System;
using System.ComponentModel;
using Jalbeno.DataTypes.Tools;

namespace Jalbeno.DataTypes.Enums
{
    /*
     *Enum des Kommunikations Typ
     */
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum KomTyp : byte
    {
        kTel = 0x0,
        kMobil = 0x0A,
        kFax = 0x14,
        kMail = 0x32,
        kUrl = 0x3C
    }
}
