/*
 * Exposes contract department records to the field converter framework under the "contractperso."
 * prefix. Two fields come from a static lookup whose names match regardless of case: a numeric
 * Sort value and working time information read from the department's contract. Field names
 * starting with "workArea." go to a WorkAreaConverter built from the department's work area. The
 * constructors forward a single record, a list or a sequence to the base converter unchanged.
 */
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Vertrag
    /// </summary>
    public class ContractPersoConverter: ConverterBase<ts_DataContractDepartment>
    {
        #region [ Fields & Constructors ]

        /// <summary>
        /// The record may be null, as its annotation allows.
        /// </summary>
        public ContractPersoConverter([CanBeNull] ts_DataContractDepartment data)
            : base(data)
        {
        }

        public ContractPersoConverter(IList<ts_DataContractDepartment> data)
            : base(data)
        {
        }

        public ContractPersoConverter(IEnumerable<ts_DataContractDepartment> data)
            : base(data)
        {
        }

        /// <summary>
        /// Built once for the type and shared by every instance; ToDictionary throws if two fields
        /// share a name ignoring case.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fieldLookup = new IConverterField[]
            {
                new DynamicNumberConverterField<ts_DataContractDepartment>("Sort", c => c.Sort, "0"), 
                new DynamicConverterField<ts_DataContractDepartment>("workingTimeInformations", (c, s) => c.Contract.GetWorkingTimeInformations())
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// HIER SUBCONVERTER EINTRAGEN
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataContractDepartment, IConverter>> m_subConverter = new Dictionary<string, Func<ts_DataContractDepartment, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "workArea.", c => c == null ? new WorkAreaConverter((ts_DataWorkArea)null) : new WorkAreaConverter(c.WorkArea) },
            };

        #endregion

        #region [ IConverter ]

        /// <summary>
        /// Welche Präfix haben alle Produktfelder (z.B. product.name => "product.")
        /// </summary>
        public override string FieldNamePrefix
        {
            get { return "contractperso."; }
        }

        /// <summary>
        /// Liste der Datenfelder des Konverters
        /// </summary>
        public override Dictionary<string, IConverterField> Fields
        {
            get { return m_fieldLookup; }
        }

        /// <summary>
        /// SubKonvertierer von Unterobjekten
        /// </summary>
        public override Dictionary<string, Func<ts_DataContractDepartment, IConverter>> SubConverter
        {
            // The "workArea." entry still builds a WorkAreaConverter when the department is null,
            // handing it a null work area instead of returning no converter.
            get { return m_subConverter; }
        }
        #endregion

    }
    
}
