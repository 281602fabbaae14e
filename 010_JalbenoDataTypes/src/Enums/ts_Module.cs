/*
 * Module bits as a Flags enum with EnumDescriptionConverter as type converter; each non-zero
 * member is a distinct single bit from 0x01 to 0x1000, so values combine with |, e.g. 0x01 | 0x02
 * | 0x10 | 0x20 | 0x100 = 0x133.
 */
using System;
using System.ComponentModel;
using Jalbeno.DataTypes.Tools;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataTypes.Enums
{
    [TypeConverter(typeof(EnumDescriptionConverter))]
    [Flags]
    public enum ts_Module
    {
        /// <summary>
        /// undef (0) stands for an empty combination.
        /// </summary>
        [EnumDescription("")]
        undef      = 0x00,
        [EnumDescription("velmetra.dispo")]
        velmetraDispo   = 0x01,
        [EnumDescription("velmetra.orchester")]
        velmetraOrchester = 0x02,
        [EnumDescription("velmetra.perso")]
        velmetraPerso = 0x04,
        [EnumDescription("velmetra.kontakt")]
        velmetraKontakt = 0x08,
        [EnumDescription("velmetra.chor")]
        velmetraChor = 0x10,
        [EnumDescription("velmetra.ballett")]
        velmetraBallett = 0x20,
        [EnumDescription("velmetra.library")]
        velmetraLibrary = 0x40,
        [EnumDescription("velmetra.order")]
        velmetraOrder = 0x80,
        [EnumDescription("velmetra.statisterie")]
        velmetraStatisterie = 0x100,
        [EnumDescription("velmetra.staff")]
        velmetraStaff = 0x200,
        [EnumDescription("velmetra.costume")]
        velmetraCostume = 0x400,
        [EnumDescription("velmetra.mask")]
        velmetraMask = 0x800,
        /// <summary>
        /// Highest bit so far; a further module would take 0x2000.
        /// </summary>
        [EnumDescription("velmetra.fundus")]
        velmetraFund = 0x1000,
    }
}
