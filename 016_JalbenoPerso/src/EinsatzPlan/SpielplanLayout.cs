/*
 * Holds the time-of-day cut points that split a day into periods for the play-plan rows. The
 * default constructor uses 10:00, 14:00 and 18:30. The string constructor parses a comma- or
 * semicolon-separated list and sorts the result ascending.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class SpielplanLayout
    {
        public SpielplanLayout()
        {
            m_cutPoints = new TimeSpan[3]
            {
                new TimeSpan(10, 0, 0 ),
                new TimeSpan(14, 0, 0 ),
                new TimeSpan(18, 30, 0 ),
            };
        }

        public SpielplanLayout(string cutPoints)
        {
            if (string.IsNullOrEmpty(cutPoints))
            {
                throw new ArgumentNullException("cutPoints");
            }

            m_cutPoints = ParseCutPointsFromString(cutPoints);
        }

        private TimeSpan[] ParseCutPointsFromString(string cutPoints)
        {
            var cutPointsSplit = cutPoints.Split(new[] { ',', ';' });
            var parsedTimes = new List<TimeSpan>(cutPointsSplit.Length);

            foreach (var entry in cutPointsSplit)
            {
                TimeSpan parsedTime;
                // Entries that fail to parse are skipped silently, so "10:00;abc;14:00" yields two
                // cut points and a string with no valid entry yields an empty array.
                if (TimeSpan.TryParse(entry.Trim(), out parsedTime))
                {
                    parsedTimes.Add(parsedTime);
                }
            }

            // Sorting lets LoadData in SpielplanZeile build consecutive periods from neighbouring
            // cut points whatever order the string used.
            var sortedTimes = parsedTimes.OrderBy(t => t.Ticks);

            return sortedTimes.ToArray();
        }

        public TimeSpan[] CutPoints
        {
            get { return m_cutPoints; }
        }

        //--- members

        private TimeSpan[] m_cutPoints;
    }
}
