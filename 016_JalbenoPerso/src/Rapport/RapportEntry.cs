/*
 * Accumulates an amount as a list of cost-unit pieces, each with its own period, bonus type and
 * activity, in minutes or hours as fixed at construction. Values taken from other entries are
 * converted into this unit, scaled by a factor, and merged into the single existing piece when
 * everything but the value matches. Value sums the pieces, AddValue corrects the total from the
 * last piece backwards, and GetBonusObject turns the result into a caption or an hour number.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public class RapportEntry
    {
        private readonly List<CostUnitValue> m_costUnitValues;

        public RapportEntry([NotNull] List<CostUnitValue> costUnitValues, bool isInMinutes)
        {
            m_costUnitValues = costUnitValues;
            IsInMinutes = isInMinutes;
        }

        /// <summary>
        /// Builds a fresh list from the pieces of entry, converted from entry's unit into
        /// isInMinutes and multiplied by factor.
        /// </summary>
        public RapportEntry([NotNull] RapportEntry entry, bool isInMinutes, double factor = 1.0d)
        {
            IsInMinutes = isInMinutes;
            if (m_costUnitValues == null)
            {
                m_costUnitValues = new List<CostUnitValue>();
            }

            AddCostUnitValues(entry, factor);
        }

        public RapportEntry(double value, DateTime date, bool isInMinutes)
        {
            IsInMinutes = isInMinutes;
            m_costUnitValues = new List<CostUnitValue>() { new CostUnitValue(value, new Zeitraum(date)) };
        }

        public RapportEntry(double value, Zeitraum period, bool isInMinutes)
        {
            IsInMinutes = isInMinutes;
            m_costUnitValues = new List<CostUnitValue>() { new CostUnitValue(value, period) };
        }

        public bool IsInMinutes { get; }

        public void AddCostUnitValues([CanBeNull] RapportEntry entry, double factor = 1.0d)
        {
            if (entry == null)
            {
                return;
            }

            AddCostUnitValues(entry.CostUnitValues, entry.IsInMinutes, factor);
        }

        private double GetValueInUnit(double value, bool isMinute)
        {
            return ConvertMinutesAndHours(value, isMinute, IsInMinutes);
        }

        /// <summary>
        /// Returns the value unchanged when the units match or the value is zero. Hours become
        /// minutes through Hour2Int, while minutes are first cast to int, so 90.7 minutes are
        /// handled as 90.
        /// </summary>
        public static double ConvertMinutesAndHours(double sourceValue, bool isSourceInMinutes, bool isTargetInMinutes)
        {
            if (isSourceInMinutes == isTargetInMinutes || sourceValue == 0)
            {
                return sourceValue;
            }

            if (isTargetInMinutes)
            {
                return sourceValue.Hour2Int();
            }

            return ((double)(int)sourceValue).Minutes2Hour();
        }

        public void AddCostUnitValues(IList<CostUnitValue> cuv, bool isMinute, double factor = 1.0d)
        {
            // Merges in place only when both sides hold exactly one piece with the same cost unit,
            // period, bonus type and activity, all compared with ==; adding 10 with factor 0.5
            // raises that piece by 5. Otherwise every incoming piece is appended as a new
            // CostUnitValue.
            if (m_costUnitValues.Count == 1 && cuv.Count == 1
                && cuv[0].CostUnit == m_costUnitValues[0].CostUnit && cuv[0].Period == m_costUnitValues[0].Period
                && cuv[0].BonusType == m_costUnitValues[0].BonusType && cuv[0].Activity == m_costUnitValues[0].Activity)
            {
                m_costUnitValues[0].Value += GetValueInUnit(cuv[0].Value, isMinute) * factor;
            }
            else
            {
                foreach (CostUnitValue costUnitValue in cuv)
                {
                    m_costUnitValues.Add(new CostUnitValue(costUnitValue) { Value = GetValueInUnit(costUnitValue.Value, isMinute) * factor });
                }
            }
        }

        [NotNull]
        public ReadOnlyCollection<CostUnitValue> CostUnitValues => m_costUnitValues.AsReadOnly();

        [CanBeNull]
        public string SpezialCaption { get; set; }

        public void AddValue(double value)
        {
            // A single piece without a cost unit simply takes the whole value.
            if (m_costUnitValues.Count == 1 && m_costUnitValues[0].CostUnit == null)
            {
                m_costUnitValues[0].Value += value;
            }
            else
            {
                var rest = value;
                // Works from the last piece backwards: a piece that would fall to zero or below is
                // removed and its value is offset against the rest, but the first piece is never
                // removed. With pieces 5 and 3 plus -4, the 3 is dropped, leaving -1, and the
                // first piece becomes 4.
                for (int i = m_costUnitValues.Count - 1; i >= 0; i--)
                {
                    if (m_costUnitValues[i].Value + rest <= 0 && i > 0)
                    {
                        rest += m_costUnitValues[i].Value;
                        m_costUnitValues.RemoveAt(i);
                    }
                    else
                    {
                        m_costUnitValues[i].Value += rest;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Löscht den Inhalt dieses Objektes
        /// </summary>
        public void ClearValue()
        {
            m_costUnitValues.RemoveRange(0, m_costUnitValues.Count - 1);
            m_costUnitValues[0].Clear();
        }

        public double Value => m_costUnitValues.Sum(n => n.Value);

        [CanBeNull]
        public object GetBonusObject()
        {
            if (!string.IsNullOrEmpty(SpezialCaption))
            {
                return SpezialCaption;
            }

            // Minutes are turned into hours through Single2Hour before the zero check. A zero
            // total gives null, and a non-empty SpezialCaption takes precedence over any number.
            var zahl = IsInMinutes ? Value.Single2Hour() : Value;

            if (zahl == 0)
            {
                return null;
            }

            return zahl;
        }
    }
}
