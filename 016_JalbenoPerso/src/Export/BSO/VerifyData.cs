/*
 * Accumulates the totals for the closing verification record. Call UpdateVerifyInformation once
 * for each data record before building BsoVerifyRecord, which reads these values at construction.
 */
using System.Collections.Generic;

namespace Jalbeno.Perso.Export.BSO
{
    public class VerifyData
    {
        public int NumberOfDataEntries { get; set; }
        public long SumOfAllPersonalNumbers { get; set; }
        public IDictionary<string, int> InfoTypeInformation => m_infoTypeInformation;
        public void UpdateVerifyInformation(BsoLohnartDaten data)
        {
            NumberOfDataEntries++;
            // The sum is a long, so large personnel numbers can add up past the int range.
            SumOfAllPersonalNumbers +=  data.PersonalNumber;

            UpdateInfoTypeCount(data.Infotype);
        }

        private void UpdateInfoTypeCount(string infoType)
        {
            // Null or empty info types still count toward NumberOfDataEntries, but they get no
            // entry in the dictionary.
            if (!string.IsNullOrEmpty(infoType))
            {
                if (InfoTypeInformation.TryGetValue(infoType, out var count))
                {
                    // For example, recording "15" twice leaves its count at 2.
                    InfoTypeInformation[infoType] = count + 1;
                    return;
                }

                InfoTypeInformation.Add(infoType, 1);
            }
        }
        private readonly IDictionary<string, int> m_infoTypeInformation = new Dictionary<string, int>();
    }
}
