/*
 * Exposes a time account's Name, Code and ExportTag to the converter framework as text fields
 * under the "account." prefix. The field table is built once by the static constructor and shared
 * by every instance. Each instance only hands its account to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class AccountConverter : ConverterBase<ts_DataTimeAccount>
    {
        /// <summary>
        /// Keyed by field name without regard to case, so "name" and "NAME" find the same entry.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields;

        static AccountConverter()
        {
            // ToDictionary throws if two fields share a name ignoring case, which would make the
            // type initializer fail.
            m_fields = new List<IConverterField>
                           {
                               new DynamicConverterField<ts_DataTimeAccount>(
                                   "Name",                           
                                   (a, b) => a.Name),

                               new DynamicConverterField<ts_DataTimeAccount>(
                                   "Code",                            
                                   (a, b) => a.Code),
                                                            
                               new DynamicConverterField<ts_DataTimeAccount>(
                                   "ExportTag",                            
                                   (a, b) => a.ExportTag)
                           }
                .ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);
        }

        public AccountConverter(ts_DataTimeAccount account)
            : base(account)
        {
        }

        public override string FieldNamePrefix => "account.";

        public override Dictionary<string, IConverterField> Fields => m_fields;
    }
}
