/*
 * Exposes report data to the field conversion framework under the prefix "RapportInfo.". It
 * defines two fields and one sub-converter, which hands names starting with "contract." to a
 * ContractConverter. Both tables are built once in the static constructor and shared by every
 * instance, so the Fields and SubConverter properties return the same dictionaries each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Converter.Rapport
{
    /// <summary> Konvertiert Infos zu kompletten Rapporten. </summary>
    public class RapportInfomationConverter : ConverterBase<RapportConverterModel>
    {
        /// <summary>
        /// Maps field name to field. Names match case-insensitively, so "costunits" finds
        /// "CostUnits".
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fieldLookup;

        private static readonly Dictionary<string, Func<RapportConverterModel, IConverter>> m_subConverter;

        static RapportInfomationConverter()
        {
            m_fieldLookup = new List<IConverterField>
            {
                new DynamicConverterField<RapportConverterModel>("CostUnits",
                    Resources.RapportInfomationConverter_CostUnits_Description, (data, settings, dict) =>
                    {
                        // Each entry pairs a cost unit with its value. The sum of all values is
                        // the base for every percentage.
                        var invoicedSums = data.CostUnitSumsFunc();
                        var invoicedTotal = invoicedSums.Sum(a => a.Value);
                        // Entries appear in the order CostUnitSumsFunc returns them, and the
                        // percentage uses the current culture's number format. Example: values 6
                        // and 2 give a total of 8, so the text shows 75.00% and 25.00%.
                        return invoicedSums.JoinToString(", ",
                            a =>
                                a.Key.Number + " " + a.Value.ToHourString() + " (" +
                                ((double) a.Value/invoicedTotal*100).ToString("N2") + "%)");
                    }, (Type) null),
                new DynamicConverterField<RapportConverterModel>("ReportName",
                    (a, b) => a.Contract.ContractType.Rapport.Name)
            }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

            // A field name starting with this key is resolved by a ContractConverter on the
            // model's contract. A null model still yields a ContractConverter, built over a null
            // contract.
            m_subConverter = new Dictionary<string, Func<RapportConverterModel, IConverter>>
            {
                {
                    "contract.",
                    model =>
                        model == null ? new ContractConverter((ts_DataContract) null) : new ContractConverter(model.Contract)
                }
            };
        }

        /// <summary>
        /// The three constructors differ only in whether they pass one model, a list or a sequence
        /// to the base class.
        /// </summary>
        public RapportInfomationConverter(RapportConverterModel data) : base(data)
        {
        }

        public RapportInfomationConverter(IList<RapportConverterModel> data) : base(data)
        {
        }

        public RapportInfomationConverter(IEnumerable<RapportConverterModel> data) : base(data)
        {
        }

        public override string FieldNamePrefix
        {
            get { return "RapportInfo."; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return m_fieldLookup; }
        }

        public override Dictionary<string, Func<RapportConverterModel, IConverter>> SubConverter
        {
            get { return m_subConverter; }
        }
    }
}
