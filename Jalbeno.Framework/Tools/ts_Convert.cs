using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// Unit conversions: lengths (mm, inch, point), paper sizes, and minutes or decimal hours to times.
    /// </summary>
    public static class ts_Convert
    {
        private const double MillimetersPerInch = 25.4;
        private const double PointsPerInch = 72.0;

        public static double MillimetersToPoint(this double millimeters) => millimeters / MillimetersPerInch * PointsPerInch;
        public static double MillimetersToInch(this double millimeters) => millimeters / MillimetersPerInch;
        public static double InchToMillimeters(this double inches) => inches * MillimetersPerInch;
        public static double HundredthsOfInchToMillimeters(this double hundredthsOfInch) => hundredthsOfInch / 100.0 * MillimetersPerInch;

        /// <summary>Width and height of the paper in tenths of a millimetre (A4: 2100 x 2970); A4 for an unknown kind.</summary>
        public static Point GetPaperSizeDimensions(PaperKind paperKind)
        {
            var size = GetPaperSizeByPaperKind(paperKind);
            return new Point((int)Math.Round(HundredthsOfInchToMillimeters(size.Width) * 10), (int)Math.Round(HundredthsOfInchToMillimeters(size.Height) * 10));
        }

        /// <summary>The paper size (hundredths of an inch, portrait) of the kind; A4 for an unknown kind.</summary>
        public static PaperSize GetPaperSizeByPaperKind(PaperKind paperKind)
        {
            (double w, double h) = paperKind switch
            {
                PaperKind.A3 => (297, 420),
                PaperKind.A5 => (148, 210),
                PaperKind.A6 => (105, 148),
                PaperKind.B4 => (250, 353),
                PaperKind.B5 => (176, 250),
                PaperKind.Letter => (215.9, 279.4),
                PaperKind.Legal => (215.9, 355.6),
                PaperKind.Tabloid => (279.4, 431.8),
                _ => (210, 297),
            };
            int ToHundredths(double mm) => (int)Math.Round(mm / MillimetersPerInch * 100);
            return new PaperSize(paperKind.ToString(), ToHundredths(w), ToHundredths(h)) { RawKind = (int)paperKind };
        }

        /// <summary>Decimal hours (22.5 = 22:30) as that time on the date.</summary>
        public static DateTime Single2DateTime(float hours, DateTime date) => date.Date.AddMinutes(Math.Round(hours * 60.0));

        /// <summary>Minutes as decimal hours.</summary>
        public static double Single2Hour(this double minutes) => minutes / 60.0;

        public static double Minutes2Hour(this double minutes) => minutes / 60.0;

        /// <summary>Decimal hours as whole minutes (7.5 gives 450).</summary>
        public static int Hour2Int(this double hours) => (int)Math.Round(hours * 60.0, MidpointRounding.AwayFromZero);

        /// <summary>Minutes as "h:mm", e.g. 510 gives "8:30".</summary>
        public static string Minutes2Pretty(int minutes)
        {
            string sign = minutes < 0 ? "-" : string.Empty;
            int abs = Math.Abs(minutes);
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}:{2:00}", sign, abs / 60, abs % 60);
        }
    }
}
