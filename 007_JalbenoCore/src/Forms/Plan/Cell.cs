/*
 * Describes one report column over IRoleBonusFee rows. Each column has a function that yields the
 * cell value, a function that adjusts the cell format per row, the column width, a header, an
 * optional format string and whether the column is summed.
 */
using System;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core.Forms.Plan
{
    public class Cell
    {
        /// <summary>
        /// Leaves the format string null and the sum flag false.
        /// </summary>
        public Cell(Func<IRoleBonusFee, object> funk, Func<IRoleBonusFee, TsFormat, TsFormat> format, int colWidth, string header)
            : this(funk, format, colWidth, header, null, false)
        { }

        /// <summary>
        /// Same as the full constructor with the sum flag false.
        /// </summary>
        public Cell(Func<IRoleBonusFee, object> funk, Func<IRoleBonusFee, TsFormat, TsFormat> format, int colWidth, string header, string stringFormat)
            : this(funk, format, colWidth, header, stringFormat, false)
        { }

        public Cell(Func<IRoleBonusFee, object> funk, Func<IRoleBonusFee, TsFormat, TsFormat> format, int colWidth, string header, string stringFormat, bool withSum)
        {
            TextFunction = funk;
            FormatFunction = format;
            ColWidth = colWidth;
            Header = header;
            WithSum = withSum;
            StringFormat = stringFormat;
        }

        public Func<IRoleBonusFee, object> TextFunction { get; private set; }

        public Func<IRoleBonusFee, TsFormat, TsFormat> FormatFunction { get; private set; }

        public int ColWidth { get; private set; }

        public string Header { get; private set; }

        /// <summary>
        /// Unlike the other properties, StringFormat has a public setter and can be changed after
        /// the column is built.
        /// </summary>
        public string StringFormat { get; set; }

        public Boolean WithSum { get; private set; }

        public TsFormat Format { get; private set; }
    }
}
