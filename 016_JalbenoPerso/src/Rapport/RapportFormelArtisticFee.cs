/*
 * Extends RapportFormeln with artistic fee items, which the constructor groups by date.
 * GetDayValue returns the summed fee of one date, and CostUnitValue splits that date into one
 * CostUnitValue per combination of cost unit, bonus and activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Artistic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class RapportFormelArtisticFee : RapportFormeln
    {
        [CanBeNull]
        private readonly IDictionary<DateTime, List<IFeeItem>> m_artisticFeeItems;
        private readonly bool m_numberOfDays;
        private readonly Zeitraum m_visiblePeriod;

        public RapportFormelArtisticFee(ts_DataTimeAccount zeitkonto, Zeitraum period, Zeitraum exactAccountingPeriod, ts_DataContract contract, IDataDienstplanEintrag[] daten, Zeitraum visiblePeriod, bool numberOfDays, [CanBeNull] List<IFeeItem> artisticFeeItems) : base(zeitkonto, period, exactAccountingPeriod,
            contract, daten)
        {
            m_numberOfDays = false;
            m_visiblePeriod = visiblePeriod;
            m_numberOfDays = numberOfDays;
            if (artisticFeeItems != null)
            {
                // Keys are the items' exact Date values, so lookups must use the same DateTime,
                // including any time of day. With no items the dictionary stays null, and the
                // lookups give 0 or null.
                m_artisticFeeItems = artisticFeeItems.GroupBy(n => n.Date).ToDictionary(n => n.Key, n => n.ToList());
            }
        }

        public double GetDayValue(DateTime date)
        {
            if (m_artisticFeeItems == null)
            {
                return 0;
            }

            if (m_artisticFeeItems.TryGetValue(date, out var cm))
            {
                return cm.Sum(n => n.Fee);
            }

            return 0;
        }

        [CanBeNull]
        public List<CostUnitValue> CostUnitValue(DateTime date)
        {
            if (m_artisticFeeItems == null)
            {
                return null;
            }

            if (m_artisticFeeItems.TryGetValue(date, out var cm))
            {
                // Tuple keys compare their three parts with Equals. Every item in a group shares
                // one date, so the period starts and ends on that same day. The note is the role
                // short name of the first cast found in the group.
                return cm.GroupBy(n => new Tuple<ts_DataCostUnit, ts_DataBonus, ts_DataActivity>(n.CostUnit, n.Bonus, n.Activity)).Select(n =>
                    new CostUnitValue(n.Key.Item1, n.Sum(nf => nf.Fee), new Zeitraum(n.Min(d => d.Date), n.Max(d => d.Date)), null)
                    {
                        BonusType = n.Key.Item2, Activity = n.Key.Item3, Note = n.Where(n2 => n2.Casts != null).SelectMany(n2=>n2.Casts).FirstOrDefault()?.Role.ShortName
                    }).ToList();
            }

            return null;
        }
    }
}
