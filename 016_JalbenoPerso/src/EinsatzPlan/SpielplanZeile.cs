/*
 * Lays out a stage group's performances in a matrix with one column per day of the play plan's
 * period and rows grouped into bands, one band per time period of the day. LoadData splits each
 * day at the layout's cut points, sizes each band to the busiest day in that period, and fills
 * each day's band with that day's performances in start-time order. The indexers and
 * GetAuffuehrung read from the matrix and return null for rows or days outside it.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Matrix;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class SpielplanZeile
    {
        /// <summary>
        /// Rows by day columns; a cell stays null where a day has fewer performances in a period
        /// than that period's band has rows.
        /// </summary>
        private Matrix<ts_DataActivity> m_data;
        private BuehnenGruppe m_buehne;
        private Spielplan m_spielplan;
        private SpielplanLayout m_layout;

        public BuehnenGruppe Buehne { get { return m_buehne; } }

        public Zeitraum Period { get { return m_spielplan.Period; } }

        public int NumZeilen { get { return m_data.NumRows; } }

        public int NumTage { get { return m_data.NumColumns; } }

        public ts_DataActivity this[int zeile, DateTime tag]
        {
            get
            {
                return GetAuffuehrung(zeile, tag);
            }
        }

        public ts_DataActivity this[int zeile, int spalte]
        {
            get
            {
                return GetAuffuehrung(zeile, spalte);
            }
        }

        public ts_DataActivity GetAuffuehrung(int zeile, DateTime tag)
        {
            // The column is the number of whole days between Period.Start and tag; results outside
            // the matrix are caught by the range checks of the overload below.
            var dayIndex = tag.Subtract(Period.Start).Days;
            return GetAuffuehrung(zeile, dayIndex);
        }

        public ts_DataActivity GetAuffuehrung(int zeile, int spalte)
        {
            // Out-of-range indices return null instead of throwing, so callers treat them like
            // empty cells.
            if (zeile < 0 || zeile >= NumZeilen)
            {
                return null;
            }

            if (spalte < 0 || spalte >= NumTage)
            {
                return null;
            }

            return m_data[zeile, spalte];
        }

        /// <summary>
        /// Erstellt die Daten für die einzelnen Spielzeilen aus den einzelnen Auffuehrungen.
        /// Jeder Spieltag ist von 0h bis 24h Uhr. Die Tage an sich sind dabei unabhängig voneinander.
        /// Jeder Tag wird anhand der Schnittzeiten in Zeiträume aufgeteilt. Danach wird der Tag 
        /// zeilenweise aufgefüllt.
        /// 
        /// Beispiel für die folgenden Spielzeiten an einem Tag (T), bei dem die Schnittzeiten bei 10Uhr, 14Uhr, und 18:30 liegen.
        /// 
        ///       0h                  10h               14h                18:30              24h
        ///       |----Zeitraum0-------|-------Zeitraum1----------|-------Zeitraum2-----------------|
        /// Zeile0            T20:00            T10:30                              T22:00
        /// Zeile1            T20:30            T11:00                              T22:30
        /// Zeile2                              T12:30                              T23:00
        /// </summary>
        private void LoadData()
        {
            var auffuehrungen = m_spielplan.GetAuffuehrungen(m_buehne);
            // n cut points give n+1 periods; with no cut points there is a single period covering
            // the whole day.
            var zeitraeume = new TimePeriod[m_layout.CutPoints.Length + 1];
            var maxAnzahlAuffuehrungen = new int[zeitraeume.Length];
            var zeitraeumeStartzeilen = new int[zeitraeume.Length];
            var requieredAuffuehrungen = 0;

            for (var period = 0; period < zeitraeume.Length; period++)
            {
                if (m_layout.CutPoints.Length == 0)
                {
                    zeitraeume[period] = new TimePeriod
                    {
                        Start = new TimeSpan(0, 0, 0),
                        End = new TimeSpan(24, 0, 0)
                    };
                }
                else
                {
                    // Period 0 runs from midnight to the first cut, the last period from the last
                    // cut to 24:00, and the others between neighbouring cuts; 10:00, 14:00 and
                    // 18:30 give 0-10, 10-14, 14-18:30 and 18:30-24.
                    if (period == 0)
                    {
                        zeitraeume[period] = new TimePeriod
                        {
                            Start = new TimeSpan(0, 0, 0),
                            End = m_layout.CutPoints[period]
                        };
                    }
                    else if (period == zeitraeume.Length - 1)
                    {
                        zeitraeume[period] = new TimePeriod
                        {
                            Start = m_layout.CutPoints[period - 1],
                            End = new TimeSpan(24, 0, 0)
                        };
                    }
                    else
                    {
                        zeitraeume[period] = new TimePeriod
                        {
                            Start = m_layout.CutPoints[period - 1],
                            End = m_layout.CutPoints[period]
                        };
                    }
                }

                // A band's height is the largest number of performances any one day starts in that
                // period, and its first row is the sum of the earlier bands; heights 2, 3, 0 and 3
                // give start rows 0, 2, 5 and 5 and 8 rows in total.
                maxAnzahlAuffuehrungen[period] = this.CalcMaxNumAuffuehrungen(auffuehrungen, zeitraeume[period]);
                if (period > 0)
                {
                    zeitraeumeStartzeilen[period] = requieredAuffuehrungen;
                }
                requieredAuffuehrungen += maxAnzahlAuffuehrungen[period];
            }

            // At least one row is created, so a plan without performances still has a matrix.
            m_data = new Matrix<ts_DataActivity>(Math.Max(requieredAuffuehrungen, 1), auffuehrungen.Length);

            for (var dayIndex = 0; dayIndex < auffuehrungen.Length; dayIndex++)
            {
                var situations = auffuehrungen[dayIndex];
                if (situations == null)
                    continue;

                foreach (var situation in situations)
                {
                    if (auffuehrungen == null)
                        continue;

                    // The column comes from the performance's own date relative to Period.Start,
                    // not from dayIndex.
                    var spieltagIndex = situation.Date.Date.Subtract(Period.Start).Days;
                    var startTime = situation.StartTime.TimeOfDay;

                    var startZeile = 0;
                    var maxAuffuehrungen = 0;
                    // The period whose half-open range contains the start time picks the band; if
                    // none matches, startZeile and maxAuffuehrungen stay 0 and the loop below
                    // places nothing.
                    for (var period = 0; period < zeitraeume.Length; period++)
                    {
                        if (zeitraeume[period].Contains(startTime))
                        {
                            startZeile = zeitraeumeStartzeilen[period];
                            maxAuffuehrungen = maxAnzahlAuffuehrungen[period];
                            break;
                        }
                    }

                    ts_DataActivity newSituation = situation;
                    // Insertion into the band: going down the rows, the performance goes into the
                    // first empty cell, or swaps with an occupant that starts later, or starts at
                    // the same time but ends later, and the displaced one moves on down. A band
                    // holding 10:30 and 12:30 that receives 11:00 becomes 10:30, 11:00, 12:30.
                    for (var zeile = startZeile; zeile < startZeile + maxAuffuehrungen; zeile++)
                    {
                        var curSituation = m_data[zeile, spieltagIndex];
                        if (curSituation == null)
                        {
                            // hat die Maximalanzahl von Auffuehrungen zum Tag nicht gefuellt
                            m_data[zeile, spieltagIndex] = newSituation;
                            break;
                        }

                        // einsortieren
                        if (
                             (newSituation.StartTime < curSituation.StartTime) ||
                                 (
                                    (newSituation.StartTime == curSituation.StartTime) &&
                                     (newSituation.EndTime < curSituation.EndTime)
                                 )
                        )
                        {
                            m_data[zeile, spieltagIndex] = newSituation;
                            newSituation = curSituation;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts, for each day list, the performances starting inside the period and returns the
        /// highest count; null day lists are skipped, and a null or empty array gives 0.
        /// </summary>
        private int CalcMaxNumAuffuehrungen(IList<ts_DataActivity>[] auffuehrungen, TimePeriod zeitraum)
        {
            if (auffuehrungen == null || auffuehrungen.Length == 0)
                return 0;

            var maxSituations = 0;
            foreach (var spieltag in auffuehrungen)
            {
                if (spieltag == null)
                    continue;

                var curAuffuehrungen = 0;
                foreach (var situation in spieltag)
                {
                    var startTime = situation.StartTime.TimeOfDay;
                    if (zeitraum.Contains(startTime))
                    {
                        ++curAuffuehrungen;
                    }
                }

                maxSituations = Math.Max(maxSituations, curAuffuehrungen);
            }

            return maxSituations;
        }
    }
}
