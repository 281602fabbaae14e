using System;
using System.Linq;

namespace Jalbeno.Framework.Document
{
    /// <summary>A column of a table: width in millimetres, and an optional sum row.</summary>
    public class ColElement : ElementBase
    {
        public ColElement(TableElement table, int index) : base(table?.Doc)
        {
            Table = table;
            Index = index;
        }

        public TableElement Table { get; }

        public int Index { get; }

        public double ColWidth { get; set; }

        /// <summary>The column is as wide as its content.</summary>
        public bool ColAutoWidth { get; set; }

        /// <summary>A row with the column's sum is added below the table when it is rendered.</summary>
        public bool WithSum { get; set; }

        /// <summary>The .NET format of the column's cells that have none of their own.</summary>
        public string FormatString { get; set; }

        /// <summary>The text of the sum row in columns without sum.</summary>
        public string SumHeader { get; set; }

        /// <summary>The sum of the numeric values of the column's cells below the header rows.</summary>
        public double Sum
        {
            get
            {
                return Table.Rows.Cast<RowElement>()
                    .Skip(Table.HeaderRowCount)
                    .Where(r => Index < r.Cells.Count)
                    .Select(r => r.Cells[Index].Value)
                    .Where(IsNumber)
                    .Sum(v => Convert.ToDouble(v));
            }
        }

        private static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value?.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        protected override TsFormat GetFormatSource() => Table?.Format;

        public override Type Renderer => null;
    }
}
