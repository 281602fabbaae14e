/*
 * Turns one BsoLohnartDaten entry into a data line of 24 fields in a fixed order. Constants come
 * first, then the personnel number, info type, wage type, validity dates, amount and hours, each
 * capped by MaxLengthField. The 14 trailing fields are always empty. ExportRecordBase then joins
 * the values with semicolons.
 */
using System.Globalization;
using System.Collections.Generic;
using Jalbeno.Perso.Export.BSO.Fields;

namespace Jalbeno.Perso.Export.BSO.Records
{
    public class BsoDataRecord : ExportRecordBase
    {
        public BsoDataRecord(BsoLohnartDaten data)
        {
            // The dates fit their 8-character limit exactly. Amount and hours use a three-section
            // format with a trailing sign, up to two decimals and InvariantCulture dots. For
            // example, 12.5 gives "12.5+", -3 gives "3-", 0.5 gives ".5+" and 0 gives an empty
            // string.
            m_fields = new List<IExportField>
            {
                new ConstantField("ZZART", "V"),
                new ConstantField("ZZORG", "39112"),
                new MaxLengthField("PERNR", data.PersonalNumber.ToString(), 9),
                new MaxLengthField("INFTY", data.Infotype, 4),
                new ConstantField("SUBTY", ""), // opt.
                new MaxLengthField("LGART", data.WageType, 4),
                new MaxLengthField("BEGDA", data.ValidityPeriod.FirstDay.ToString("yyyyMMdd"), 8),
                new MaxLengthField("ENDDA", data.ValidityPeriod.LastDay.ToString("yyyyMMdd"), 8),
                new MaxLengthField("BETRG", string.Format(CultureInfo.InvariantCulture, "{0:#.##+;#.##-;#}",data.Amount), 15),
                new MaxLengthField("ANZHL", string.Format(CultureInfo.InvariantCulture, "{0:#.##+;#.##-;#}",data.NumHours), 9),
                // ab hier optional
                new MaxLengthField("ZZKAP", "", 4),
                new MaxLengthField("ZZTIL", "", 5),
                new MaxLengthField("ZZPFZ", "", 1),
                new MaxLengthField("ZZAOS", "", 7),
                new MaxLengthField("ZZAOZ", "", 7),
                new MaxLengthField("ZZAPL", "", 1),
                new MaxLengthField("ZZUBS", "", 6),
                new MaxLengthField("ZZBGN", "", 10),
                new MaxLengthField("ZZDMK", "", 1),
                new MaxLengthField("ZZPKN", "", 12),
                new MaxLengthField("BUKRS", "", 4),
                new MaxLengthField("KOSTL", "", 10),
                new MaxLengthField("AUFNR", "", 12),
                new MaxLengthField("TRFGR", "", 8),
            };
        }
        /// <summary>
        /// This returns a read-only wrapper, so callers cannot add or remove fields.
        /// </summary>
        public override IList<IExportField> Fields => m_fields.AsReadOnly();
        
        private List<IExportField> m_fields;
    }
}
