/*
 * Byte-backed view period units: Week is 0x40 and Month is 0x80.
 */
using System.ComponentModel;
using Jalbeno.Perso.Localization;

namespace Jalbeno.Perso.EinsatzPlan
{
    [TypeConverter(typeof(LocalizedEnumConverter))]
	public enum DutyRosterViewPeriodUnit : byte
	{
        Week = 0x40,
        Month = 0x80
    }   
}
