/*
 * Serves a borrow set as a whole document: it has no fields of its own and leaves every value to
 * other converters. The direct sub converter wraps the same borrow set in a BorrowConverter.
 * Prefixed sub converters cover positions, sums, recipient, production and general document data,
 * and a child converter exposes the positions. All of these tables are built once in the static
 * constructor and shared by every instance. Only the child converter's closure reads the
 * instance's CurrentItem, and it does so each time it is invoked.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.Converter.Borrow
{
    public class BorrowDocumentConverter : ConverterBase<ts_DataResourceObjectBorrowSet>
    {
        private static readonly Dictionary<string, IConverterField> FieldsLookup;
        private static readonly List<Func<ts_DataResourceObjectBorrowSet, IConverter>> DirectSubConverterList;

        private static readonly Dictionary<string, Func<ts_DataResourceObjectBorrowSet, IConverter>>
            SubConverterLookup;

        static BorrowDocumentConverter()
        {
            // Empty, so no field name resolves on this converter itself; values come through the
            // sub converters instead.
            FieldsLookup = new Dictionary<string, IConverterField>(StringComparer.OrdinalIgnoreCase);

            // Both branches pass the borrow set on unchanged, so a null set yields a
            // BorrowConverter over null data rather than an EmptyConverter.
            DirectSubConverterList = new List<Func<ts_DataResourceObjectBorrowSet, IConverter>>
                                     {
                                         (data) =>
                                             data == null
                                                 ? new BorrowConverter(null)
                                                 : new BorrowConverter(data)
                                     };

            // Keys are prefixes ending in a dot and are compared case-insensitively. "Sum." always
            // builds a price calculator, even over a null set. "Recipient." and "Production." fall
            // back to EmptyConverter when the set or its member is null. "Document." ignores the
            // borrow set and starts from a new CommonDocumentData on each call.
            SubConverterLookup =
                new Dictionary<string, Func<ts_DataResourceObjectBorrowSet, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    {
                        "BorrowSetPosition.",
                        (data) => new BorrowSetPositionConverter(data?.BorrowSetPositions)
                    },
                    {
                        "Sum.",
                        (data) => new BorrowSetSumConverter(new BorrowSetPriceCalculator(data))
                    },
                    {
                        "Recipient.",
                        (data) => (data?.Person == null
                                       ? (IConverter)new EmptyConverter()
                                       : new ContactConverter(data?.Person))
                    },
                    {
                        "Production.",
                        (data) => (data?.Production == null
                                       ? (IConverter)new EmptyConverter()
                                       : new ProductionConverter(data?.Production))
                    },
                    {
                        "Document.",
                        (data) => new CommonDocumentDataConverter(new CommonDocumentData())
                    }
                };
        }

        public BorrowDocumentConverter([CanBeNull] ts_DataResourceObjectBorrowSet data) : base(data)
        {
        }

        /// <inheritdoc />
        public override string FieldNamePrefix => "BorrowDocument.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <inheritdoc />
        protected override List<Func<ts_DataResourceObjectBorrowSet, IConverter>> DirectSubConverter =>
            DirectSubConverterList;

        /// <inheritdoc />
        public override Dictionary<string, Func<ts_DataResourceObjectBorrowSet, IConverter>> SubConverter =>
            SubConverterLookup;

        /// <inheritdoc />
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // The lambda is stored, not run, so CurrentItem is read only when the child converter
            // is requested. With no current item it returns a position converter over null, an
            // empty position list gives an EmptyConverter, and otherwise the positions are
            // wrapped. The key is the property name BorrowSetPositions, matched
            // case-insensitively.
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
                   {
                       {
                           nameof(ts_DataResourceObjectBorrowSet.BorrowSetPositions),
                           () => 
                               CurrentItem == null
                                   ? new BorrowSetPositionConverter((ts_DataResourceObjectBorrow)null)
                                   : CurrentItem.BorrowSetPositions.Count == 0 
                                       ? (IConverter)new EmptyConverter()
                                       : new BorrowSetPositionConverter(CurrentItem.BorrowSetPositions)
                       }
                   };
        }
    }
}
