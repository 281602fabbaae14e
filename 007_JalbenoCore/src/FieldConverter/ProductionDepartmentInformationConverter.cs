/*
 * Makes production-department information available to the field converter, with the prefix
 * "productiondepartmentinformation.", a table of named fields and a table of prefixed
 * sub-converters. Both tables are built once in the static constructor and shared by every
 * instance, and both match names without regard to case. The two note fields and the two
 * season-note fields read the same two notes, and the item's Season decides which pair gets them.
 * When Season is set, Note1 and Note2 are empty and SeasonNote1 and SeasonNote2 carry the notes;
 * without a season it is the other way round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Die Schnittstelle, um <see cref="IProductionDepartmentInformation" /> umzuwandeln.
    /// </summary>
    public class ProductionDepartmentInformationConverter : ConverterBase<IProductionDepartmentInformation>
    {
        #region Fields

        /// <summary>
        /// Die Liste der <see cref="IConverter"/>.
        /// </summary>
        private static Dictionary<string, Func<IProductionDepartmentInformation, IConverter>> SubconverterList;

        /// <summary>
        /// Das <see cref="IConverterField"/>-Dictionary.
        /// </summary>
        /// <remarks>Wegen der performance als statischer Wert.</remarks>
        private static Dictionary<string, IConverterField> FieldsLookup;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once, before the type is first used. ToDictionary throws on duplicate keys under
        /// OrdinalIgnoreCase, so a new field whose name differs only in case from an existing one
        /// makes the type initializer fail and the class unusable.
        /// </summary>
        static ProductionDepartmentInformationConverter()
        {
            // Each selector reads data without a null check, so it needs a non-null item. Example:
            // Season set and Note "A" gives Note1 "" and SeasonNote1 "A". With Season null, the
            // same item gives Note1 "A" and SeasonNote1 "". Only ShiftCount is numeric, and "N2"
            // is handed to the number field together with its selector.
            FieldsLookup = new IConverterField[] {
                new ConverterFields.DynamicConverterField<IProductionDepartmentInformation>(
                    "Note1",
                    Properties.Resources.ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter__Note1_Description,
                    (data, sett, dic) => (data.Season != null) ? string.Empty : data.Note
                ),
                new ConverterFields.DynamicConverterField<IProductionDepartmentInformation>(
                    "Note2",
                    Properties.Resources.ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter__Note2_Description,
                    (data, sett, dic) => (data.Season != null) ? string.Empty : data.Note2
                ),
                new ConverterFields.DynamicConverterField<IProductionDepartmentInformation>(
                    "SeasonNote1",
                    Properties.Resources.ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter__SeasonNote1_Description,
                    (data, sett, dic) => (data.Season != null) ? data.Note : string.Empty
                ),
                new ConverterFields.DynamicConverterField<IProductionDepartmentInformation>(
                    "SeasonNote2",
                    Properties.Resources.ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter__SeasonNote2_Description,
                    (data, sett, dic) => (data.Season != null) ? data.Note2 : string.Empty
                ),
                new ConverterFields.DynamicNumberConverterField<IProductionDepartmentInformation>(
                    "ShiftCount",
                    Properties.Resources.ProductionDepartmentInformationConverter_ProductionDepartmentInformationConverter_ShiftCount_Description,
                    o => o.ShiftCount,
                    "N2"
                )
            }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

            // Keys end with a dot so they work as name prefixes. "season." passes a null season on
            // when the item is null. "department." casts null to ts_DataDepartment so that the
            // single-item DepartmentConverter constructor is chosen rather than one of the list
            // overloads.
            SubconverterList = new Dictionary<string , Func<IProductionDepartmentInformation, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"season.", s => new SeasonConverter(s?.Season)},
                {"department.", data => data == null ? new DepartmentConverter((ts_DataDepartment)null) : new DepartmentConverter(data.Department)},
            };

        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionDepartmentInformationConverter" />-Klasse.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        public ProductionDepartmentInformationConverter(
            IProductionDepartmentInformation data
        ) : base(data) { }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionDepartmentInformationConverter" />-Klasse.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        public ProductionDepartmentInformationConverter(
            IList<IProductionDepartmentInformation> data
        ) : base(data) { }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionDepartmentInformationConverter" />-Klasse.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        public ProductionDepartmentInformationConverter(
            IEnumerable<IProductionDepartmentInformation> data
        ) : base(data) { }

        #endregion

        #region ConverterBase<IProductionDepartmentInformation> Members

        /// <summary>
        /// Dieses Property stellt das Feldnamensprefix im <see cref="IConverter"/> da.
        /// </summary>
        /// <remarks>Niemals null.</remarks>
        public override string FieldNamePrefix => "productiondepartmentinformation.";

        /// <summary>
        /// Das <see cref="IConverterField"/> Dictionary.
        /// </summary>
        /// <returns>
        /// Das Dictionary.
        /// </returns>
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <summary>
        /// Konvertiert direkte Subcontainer.
        /// </summary>
        public override Dictionary<string, Func<IProductionDepartmentInformation, IConverter>> SubConverter => SubconverterList;

        #endregion
    }
}
