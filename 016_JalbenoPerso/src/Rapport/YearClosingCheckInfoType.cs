/*
 * Each member is a single distinct bit: 0x01, 0x02 and 0x04.
 */
namespace Jalbeno.Perso.Rapport
{
    public enum YearClosingCheckInfoType
    {
        Closing = 0x01,
        HolidayEntitlement = 0x02,
        NewClosingPeriods = 0x04,
    }
}
