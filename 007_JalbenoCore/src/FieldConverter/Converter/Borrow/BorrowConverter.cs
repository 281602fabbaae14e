/*
 * Exposes a borrow set's own values as named, formatted fields for the field converter framework,
 * under the prefix "BorrowSet.". A static constructor builds the field definitions once for the
 * type, and every instance returns that same case-insensitive table from Fields. Each field pairs
 * a name and a description with a lambda that reads one property of the borrow set, and numeric
 * and date fields also carry a format string. The instance itself only hands its possibly null
 * borrow set to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.Converter.Borrow
{
    /// <summary>
    /// Instances differ only in the borrow set passed to the base class; the field table and the
    /// prefix are the same for all of them.
    /// </summary>
    public class BorrowConverter : ConverterBase<ts_DataResourceObjectBorrowSet>
    {
        /// <summary>
        /// Maps each field name to its definition; it is filled once in the static constructor and
        /// is not changed afterwards in this class, so all instances share it.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        private static readonly Dictionary<string, Func<ts_DataResourceObjectBorrowSet, IConverter>>
            SubConverterLookup;

        private static readonly List<Func<ts_DataResourceObjectBorrowSet, IConverter>> DirectSubConverterList;

        /// <summary>
        /// Runs once, before the first use of the type; an exception thrown here, such as one from
        /// a duplicate field name, surfaces as a TypeInitializationException on every later use of
        /// the type.
        /// </summary>
        static BorrowConverter()
        {
            // The plain fields receive the data plus two further arguments that they ignore, and
            // they return a string. The typed fields return a raw value plus a format: "N2"
            // renders numbers with two decimals and group separators (1234.5 becomes 1,234.50
            // under an English culture), and "d" renders dates in the short date pattern. LumpSum
            // and the three percentages are cast to double? to fit the number field, while
            // SetNumber is passed as it is. The three percentage fields take a literal description
            // instead of a resource.
            var fields = new IConverterField[]
                         {
                             new DynamicConverterField<ts_DataResourceObjectBorrowSet>(
                                 "id",
                                 Resources.BorrowConverter_BorrowSetId_Description,
                                 (data, sett, dict) => data.ResourceObjectBorrowSetId
                                                           .ToString()
                             ),
                             new DynamicNumberConverterField<ts_DataResourceObjectBorrowSet>(
                                 "number",
                                 Resources.BorrowConverter_BorrowsetNumber_Description,
                                 data => data.SetNumber,
                                 "N2"),
                             new DynamicDateTimeConverterField<ts_DataResourceObjectBorrowSet>(
                                 "startDate",
                                 Resources.BorrowConverter_BorrowStartDate_Description,
                                 data => data.StartDate,
                                 "d"),
                             new DynamicDateTimeConverterField<ts_DataResourceObjectBorrowSet>(
                                 "endDate",
                                 Resources.BorrowConverter_BorrowEndDate_Description,
                                 data => data.EndDate,
                                 "d"),
                             new DynamicDateTimeConverterField<ts_DataResourceObjectBorrowSet>(
                                 "expectedEndDate",
                                 Resources.BorrowConverter_BorrowExpectedEndDate_Description,
                                 data => data.ExpectedEndDate,
                                 "d"),
                             new DynamicNumberConverterField<ts_DataResourceObjectBorrowSet>(
                                 "lumpSum",
                                 Resources.BorrowConverter_BorrowLumpSum_Description,
                                 data => (double?)data.LumpSum,
                                 "N2"),
                             new DynamicNumberConverterField<ts_DataResourceObjectBorrowSet>(
                                 "depositPercentage",
                                 "",
                                 data => (double?)data.DepositPercentage,
                                 "N2"),
                             new DynamicNumberConverterField<ts_DataResourceObjectBorrowSet>(
                                 "discountPercentage",
                                 "",
                                 data => (double?)data.DiscountPercentage,
                                 "N2"),
                             new DynamicNumberConverterField<ts_DataResourceObjectBorrowSet>(
                                 "taxPercentage",
                                 "",
                                 data => (double?)data.TaxPercentage,
                                 "N2"),
                             new DynamicConverterField<ts_DataResourceObjectBorrowSet>(
                                 "project",
                                 Resources.BorrowConverter_BorrowProject_Description,
                                 (data, sett, dict) => data.ProjectSubject
                             ),
                             new DynamicConverterField<ts_DataResourceObjectBorrowSet>(
                                 "name",
                                 Resources.BorrowConverter_BorrowName_Description,
                                 (data, sett, dict) => data.Name),
                             new DynamicConverterField<ts_DataResourceObjectBorrowSet>(
                                 "note",
                                 Resources.BorrowConverter_BorrowNote_Description,
                                 (data, sett, dict) => data.Note),
                             new DynamicConverterField<ts_DataResourceObjectBorrowSet>(
                                 "lender",
                                 Resources.BorrowConverter_BorrowLender_Description,
                                 (data, sett, dict) => data.Lender)
                         };

            // Keys the table by each field's Name with ordinal, case-insensitive comparison, so
            // "StartDate" and "startdate" find the same field. Two names that differ only in case
            // would make ToDictionary throw an ArgumentException here.
            FieldsLookup = fields.ToDictionary(
                a => a.Name,
                a => a,
                StringComparer.OrdinalIgnoreCase);

            SubConverterLookup =
                new Dictionary<string, Func<ts_DataResourceObjectBorrowSet, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    {
                        "recipient.",
                        (borrowSet) => borrowSet == null
                                           ? new ContactConverter((ts_DataPerson)null)
                                           : borrowSet.Person == null
                                               ? (IConverter)new EmptyConverter()
                                               : new ContactConverter(borrowSet.Person)
                    },
                    {
                        "production.",
                        (borrowSet) => GetProductionConverter(borrowSet)
                    },
                    {
                        "sums.",
                        (borrowSet) => borrowSet == null
                                           ? new BorrowSetSumConverter(null)
                                           : new BorrowSetSumConverter(new BorrowSetPriceCalculator(borrowSet))
                    }
                };

            DirectSubConverterList = new List<Func<ts_DataResourceObjectBorrowSet, IConverter>>
                                     {
                                         (data) => data == null
                                                       ? new BorrowSetPositionConverter((ts_DataResourceObjectBorrow)null)
                                                       : new BorrowSetPositionConverter(data.BorrowSetPositions)
                                     };
        }

        /// <summary>
        /// Gets the converter for a productionElement.
        /// </summary>
        private static IConverter GetProductionConverter(ts_DataResourceObjectBorrowSet borrowSet)
        {
            // Distinguishes two empty cases: with no borrow set at all it returns a production
            // converter over null data, but for a borrow set without a production it returns an
            // EmptyConverter. The cast to IConverter gives the nested conditional a common type,
            // because its branches yield different concrete converter types.
            return borrowSet == null
                       ? new ProductionConverter((ts_DataProduction)null)
                       : borrowSet.Production == null
                           ? (IConverter)new EmptyConverter()
                           : new ProductionConverter(borrowSet.Production);
        }

        /// <summary>
        /// constructor
        /// </summary>
        public BorrowConverter([CanBeNull] ts_DataResourceObjectBorrowSet data) : base(data)
        {
        }

        /// <inheritdoc />
        public override string FieldNamePrefix => "BorrowSet.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
