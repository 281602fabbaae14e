/*
 * Builds the header line of nine fields from HeaderData. The cash day is written as ddMMyyyy and
 * the file number is filled with zeros to four digits. The creation date comes from the local
 * clock at construction, so rebuilding the record on another day changes the output.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Perso.Export.BSO.Fields;

namespace Jalbeno.Perso.Export.BSO.Records
{
    public class BsoHeaderRecord : ExportRecordBase
    {
        private readonly List<IExportField> m_fields;

        public BsoHeaderRecord(HeaderData infoData)
        {
            // Only values reach the output, so the two fields both named ZZVER do not clash. The
            // last field uses the three-argument FixedLengthField and is written as the five
            // spaces given.
            m_fields = new List<IExportField>
            {
                new ConstantField("ZZART", "A"),
                new ConstantField("ZZDIE", "1581016"),
                new ConstantField("ZZBFD", "0615401"),
                new ConstantField("ZZVER", "0"),
                new ConstantField("ZZZT", infoData.CashDay.ToString("ddMMyyyy")),
                new FixedLengthNumberField("ZZLFD", infoData.FileNumber, 4),
                new ConstantField("ZZDAT", DateTime.Now.ToString("ddMMyyyy")),
                new ConstantField("ZZZNR", "T001"),
                new FixedLengthField("ZZVER", "     ", 5), // plus 5 Leerstellen
            };
        }
        /// <summary>
        /// Callers get a read-only view of the fields.
        /// </summary>
        public override IList<IExportField> Fields => m_fields.AsReadOnly();
    }
}
