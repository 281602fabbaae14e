/*
 * Builds the closing line from totals gathered in VerifyData. It writes the entry count in 8
 * digits, two spaces, the sum of personnel numbers in 16 digits, and the number of info types in 2
 * digits. It then writes one six-digit key and count pair for each info type.
 */
using System.Collections.Generic;
using Jalbeno.Perso.Export.BSO.Fields;
using Alignment = Jalbeno.Core.Export.Alignment;

namespace Jalbeno.Perso.Export.BSO.Records
{
    public class BsoVerifyRecord : ExportRecordBase
    {
        public BsoVerifyRecord(VerifyData verifyData)
        {
            m_fields = new List<IExportField>
            {
                new ConstantField("ZZART", "Z"),
                new FixedLengthNumberField("ZZGES", verifyData.NumberOfDataEntries, 8),
                new FixedLengthField("ZZNIX", "", 2, Alignment.Left, ' '),
                new FixedLengthNumberField("ZZSU1", verifyData.SumOfAllPersonalNumbers, 16),
                new FixedLengthNumberField("ZZSU2", verifyData.InfoTypeInformation.Count, 2),
            };

            // Pairs follow the order in which the dictionary enumerates them. For example, key
            // "15" with count 3 gives "000015;000003;".
            foreach (var item in verifyData.InfoTypeInformation)
            {
                m_fields.Add(new FixedLengthNumberField("ZZFNR", item.Key, 6));
                m_fields.Add(new FixedLengthNumberField("ZZFSU", item.Value, 6));
            }
        }
        
        /// <summary>
        /// This returns the list itself rather than a read-only wrapper, so callers can change it.
        /// </summary>
        public override IList<IExportField> Fields => m_fields;

        private List<IExportField> m_fields;
    }
}
