using System.ComponentModel;
using Jalbeno.DataTypes.Attributes;
using Jalbeno.DataTypes.Properties;
using Jalbeno.DataTypes.Tools;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataTypes.Enums
{
    /// <summary>
    /// Numbers act as formula ids and are grouped in ranges: 1 to 100 for basic working time, 1200s
    /// for calculations, 3000s for accounts and 4000s for services.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum eFormula : int
    {
        /// <summary>
        /// Arbeitszeit
        /// </summary>
        WorkingTime = 1,

        /// <summary>
        /// Abweichende Arbeitszeit
        /// </summary>
        OtherWorkingTime = 2,
        /// <summary>
        /// Summiert die ausgezahlte Arbeitszeit.
        /// </summary>
        PaidOffWorkingTime = 100,


        /// <summary>
        /// Berechnet die Zeit, die während der Nacht gearbeitet wurde.
        /// </summary>
        Nacht = 1200,

        /// <summary>
        /// Berechnet die Arbeitszeit an einem Samstag.
        /// </summary>
        Sa = 1201,

        /// <summary>
        /// Berechnet die Arbeitszeit an einem Sonntag.
        /// </summary>
        So = 1202,

        /// <summary>
        /// Ids in the 1200s are not contiguous; unused numbers must not be assumed free.
        /// </summary>
        TBZ = 1203,

        /// <summary>
        /// Berechnet die Zeit für Inkonvenienz
        /// </summary>
        Inkonvenien = 1205,

        /// <summary>
        /// Daily, weekly, monthly and quarterly hours occupy 1210 and 1215 to 1218.
        /// </summary>
        TäglicheStunden = 1210,

        /// <summary>
        /// Wage-type formulas for sick leave and holiday sit next to each other.
        /// </summary>
        LohnartKrank = 1211,

        LohnartUrlaub = 1212,

        /// <summary>
        /// Berechnet die Wochenarbeitszeit.
        /// </summary>
        WeeklyHours = 1215,

        /// <summary>
        /// Follows WeeklyHours 1215 in ascending period length.
        /// </summary>
        MonthlyHours = 1216,

        QuarterlyHours = 1217,

        QuarterlyMonthlyHours = 1218,

        /// <summary>
        /// Placed just before RestPeriod 1223, in the rest-time group.
        /// </summary>
        VKNachtruhe = 1220,

        /// <summary>
        /// Ruhezeit
        /// </summary>
        RestPeriod = 1223,

        /// <summary>
        /// Berechnet die Zulagen für einen gewählten Zeitraum
        /// </summary>
        ZulageFuerZeitraum = 1225,

        /// <summary>
        /// Id 1226 sits between ZulageFuerZeitraum and HoursByDayType.
        /// </summary>
        Mehrteiler = 1226,

        /// <summary>
        /// Berechnet die Stunden nach Tagesartgruppe.
        /// </summary>
        HoursByDayType = 1227,

        /// <summary>
        /// Berechnet die Plus-Minus-Stunden im Zeitraum.
        /// </summary>
        PlusMinusHoursInPeriod = 1228,

        /// <summary>
        /// Id 1229 comes after PlusMinusHoursInPeriod 1228.
        /// </summary>
        BonusByShiftStart = 1229,

        /// <summary>
        /// Berechnet die gearbeiteten Feiertage.
        /// </summary>
        Feiertag = 1230,

        /// <summary>
        /// Berechnet die gearbeiteten Sonntage.
        /// </summary>
        GearbeiteteSonntage = 1231,

        /// <summary>
        /// Grouped with the holiday and Sunday counts at 1230 to 1232.
        /// </summary>
        ArbeitAmDPFreinTag = 1232,

        /// <summary>
        /// Berechnet alle Stunden außerhalb der gesetzten Arbeitszeitgrenzen.
        /// </summary>
        GrenzenDerArbeitsZeit = 1240,

        /// <summary>
        /// Ids 1241 and 1243 are not used.
        /// </summary>
        ExtraTimeByRules = 1242,

        /// <summary>
        /// Paired with YearDebitHours and YearDebitDays in meaning only; its id is 1244.
        /// </summary>
        DebitReportFormula = 1244,

        /// <summary>
        /// Berechnet die Verlängerung der Arbeitswoche.
        /// </summary>
        VerlaegerungDerArbeitswoche = 1245,

        /// <summary>
        /// Berechnet die Anzahl der alleinstehenden freien Tage.
        /// </summary>
        AlleinstehenderFreiTage = 1246,

        /// <summary>
        /// Sits between AlleinstehenderFreiTage 1246 and FreeDaysInWeek 1248.
        /// </summary>
        UntimelyBreak = 1247,

        /// <summary>
        /// Berechnet den Anteil freie Tage in der Woche.
        /// </summary>
        FreeDaysInWeek = 1248,

        /// <summary>
        /// Berechnet den Standby-Anteil in einem gegebenen Zeitraum.
        /// </summary>
        StandByDuty = 1249,

        /// <summary>
        /// Id 1251 is not used.
        /// </summary>
        DebitActualFreeDayChange = 1250,

        /// <summary>
        /// Berechnet die Überstunden.
        /// </summary>
        Überstunden = 1252,

        /// <summary>
        /// Berechnet die Zuschläge an den Überstunden.
        /// </summary>
        ÜberstundenZuschläge = 1253,

        /// <summary>
        /// Freie Tage im Monat.
        /// </summary>
        [TS_Module(ts_Module.velmetraDispo | ts_Module.velmetraOrchester | ts_Module.velmetraChor | ts_Module.velmetraBallett |
                   ts_Module.velmetraStatisterie)]
        FreeDaysInMonth = 1254,
        
        /// <summary>
        /// Limited to the orchestra module; entries without TS_Module carry no module restriction
        /// here.
        /// </summary>
        [TS_Module(ts_Module.velmetraOrchester)]
        BonusForQualificationNotInContract = 1255,

        /// <summary>
        /// Id 1256 is the last entry in the 1250 block.
        /// </summary>
        LyonRestaurantTicketAndLunchPackage = 1256,

        /// <summary>
        ///  SOLL Stunden in dem gewählten Zeitraum.
        /// </summary>
        Soll = 1260,

        /// <summary>
        /// Soll Arbeitszeit
        /// </summary>
        ContractualWorkingTime = 1261,

        /// <summary>
        /// Arbeitszeit an Feiertagen
        /// </summary>
        HolidayWorkingMinutes = 1278,

        /// <summary>
        /// Jahressaldo bei Blockstunden
        /// </summary>
        YearDebitHours = 1281,
        
        /// <summary>
        /// Jahressaldo bei Tagesschichtstunden
        /// </summary>
        YearDebitDays = 1282,

        /// <summary>
        /// Tage, die wegen eines Feiertags als Urlaubstag anzurechnen sind
        /// </summary>
        UrlaubFeiertage = 1330,

        /// <summary>
        /// Stands alone in the 1300s after UrlaubFeiertage 1330.
        /// </summary>
        CalculatedSalaryOfDay = 1350,

        /// <summary>
        /// Erschwerniszulage
        /// </summary>
        Erschwerniszulage = 2000,

        /// <summary>
        /// Account formulas start at 3000; the specific accounts follow at 3010 and above.
        /// </summary>
        Zeitkonto = 3000,

        /// <summary>
        /// Holiday and sick accounts are 3010 and 3011.
        /// </summary>
        KontoUrlaub = 3010,

        /// <summary>
        /// Id 3012 is not used.
        /// </summary>
        KontoKrank = 3011,

        /// <summary>
        /// Ids 3014 to 3017 are not used.
        /// </summary>
        KontoJubiläum = 3013,

        /// <summary>
        /// Numbered 3018, between the anniversary and Berlin accounts.
        /// </summary>
        KontoMutterschutz = 3018,

        /// <summary>
        /// Numbered 3020, just before the guest-holiday account at 3025.
        /// </summary>
        KontoAKTageBerlin = 3020,

        [TS_Module(ts_Module.velmetraDispo | ts_Module.velmetraOrchester | ts_Module.velmetraChor | ts_Module.velmetraBallett |
                   ts_Module.velmetraStatisterie)]
        KontoGastierUrlaub = 3025,

        /// <summary>
        /// H-Stunden-Saldo
        /// </summary>
        RHoursBalance = 3032,

        /// <summary>
        /// Gearbeitete Zeit in einem gegebenen Zeitraum.
        /// </summary>
        WorkTimeInPeriod = 3033,

        /// <summary>
        /// Id 3034 is not used.
        /// </summary>
        WorkingTimeServices = 3035,

        /// <summary>
        /// Free-day formulas occupy 3050 and 3051.
        /// </summary>
        Frei = 3050,

        /// <summary>
        /// Berechnet die Anzahl der Tage Kurzfrei
        /// </summary>
        ShortFree = 3051,

        /// <summary>
        /// Befreiung von der Verlängerung der Arbeitswoche
        /// </summary>
        Exemption = 3060,

        /// <summary>
        /// The combined flags are 0x1+0x2+0x10+0x20+0x100 = 0x133, that is 307.
        /// </summary>
        [TS_Module(ts_Module.velmetraDispo | ts_Module.velmetraOrchester | ts_Module.velmetraChor | ts_Module.velmetraBallett |
                   ts_Module.velmetraStatisterie)]
        CastShifts = 4000,

        /// <summary>
        /// Orchestra only, like BonusForQualificationNotInContract.
        /// </summary>
        [TS_Module(ts_Module.velmetraOrchester)]
        OverService = 4001,

        /// <summary>
        /// Uses the same module set as CastShifts, 0x133.
        /// </summary>
        [TS_Module(ts_Module.velmetraDispo | ts_Module.velmetraOrchester | ts_Module.velmetraChor | ts_Module.velmetraBallett |
                   ts_Module.velmetraStatisterie)]
        TravelTime = 4010,


        /// <summary>
        /// Carries no TS_Module attribute, unlike its neighbours.
        /// </summary>
        FeesAndSalaries = 4020,

        /// <summary>
        /// Uses the same module set as CastShifts, 0x133.
        /// </summary>
        [TS_Module(ts_Module.velmetraDispo | ts_Module.velmetraOrchester | ts_Module.velmetraChor | ts_Module.velmetraBallett |
                   ts_Module.velmetraStatisterie)]
        PresentPeriod = 4050,

        /// <summary>
        /// The highest id, placed apart at 5000.
        /// </summary>
        AggregatFormula = 5000,
    }
}
