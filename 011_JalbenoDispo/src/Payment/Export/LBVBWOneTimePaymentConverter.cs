/*
 * Maps one cash command position and the two department settings onto the DUZ webservice request
 * body. ToWebserviceRequest fills the body constructor positionally from private helpers that read
 * the position directly and share no state. The helpers pad and parse numbers, derive a year-month
 * number, split the cost unit number into three parts and route the rounded cash value by the
 * ForeignCurrency unit. WageType, CashCommand and its Person are dereferenced without checks, so
 * positions should pass the validator first.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.Dispo.Payment.Export.LBVBWOneTimePaymentWebservice;
using ExportStringExtensions = Jalbeno.Dispo.Payment.Export.ExportStringExtensions;

namespace Jalbeno.Dispo.Payment.Export
{
    public class LBVBWOneTimePaymentConverter : ILBVBWOneTimePaymentConverter
    {
        #region Public methods

        public verarbeitenDUZMeldungen2Request ToWebserviceRequest( string department, string managingDepartment, ICashCommandPosition cashCommandPosition )
        {
            // Arguments are positional, so their order decides which request field receives each
            // value, and inserting or moving one shifts every later field. WageType.Number needs a
            // non-null WageType, which ValidateCashCommandPosition checks.
            var body = new verarbeitenDUZMeldungen2RequestBody(
                // _9UPPOIUMMSTRERA – Bürgerämter
                GetDepartmentNumber( department ),
                // _95PPOIBELEGART – Level 3 durch die OE korrigiert ist immer =200
                GetBelegart( cashCommandPosition, defaultValue: 200 ),
                // _1000ZPENR – Personalnr steht immer in der Kasseanweisung
                GetPersonalNumber( cashCommandPosition ),
                // _1001ZPBASGLZ – Monat/Jahr der Einsatzbezeit
                GetServiceDate( cashCommandPosition ),
                // _1002ZPBENR – Lohnart ist immer in der Kassenanweisung.
                cashCommandPosition.WageType.Number,
                // _1003ZPINTH – bei Entsorgung = Anzahl Stunden
                GetHours( cashCommandPosition ),
                // _1004ZPBETR – wenn Entsorgung = 0
                GetAmount( cashCommandPosition ),
                // _1005ZPFAKT
                GetFactor( cashCommandPosition ),
                // _1006ZPRGL – nur bei Reinigung => keine Entsorgung
                0,
                // _1007ZPRGLH – nur bei Reinigung
                GetNumberOfDailyFees( cashCommandPosition ),
                // _100SZPRGLM – bei Reinigung = 0.00
                GetTotalQuantity( cashCommandPosition ),
                // _1009ZPEOBU
                cashCommandPosition.BudgetItem?.ChapterNumber,
                // _110BZPEOBP
                cashCommandPosition.BudgetItem?.Number,
                // _110CZPKST – Reinigung
                string.Empty,
                // _110SZPOAORT – immer = 000000 bei Reinigung
                managingDepartment,
                // _110VZPVZAG
                cashCommandPosition.CashCommand.AllocationGroup?.AllocationGroupNo,
                // _110ZZPKNZ6
                GetCostUnit_Ressort( cashCommandPosition ),
                // _110ZZPKNZ7
                GetCostUnit_Kostenart( cashCommandPosition ),
                // _110ZZPKNZ5
                GetCostUnit_Kostentraeger( cashCommandPosition ),
                // _910CZPFRSTK – ist immer ein N
                "N",
                // _9111PZSTNACH – ist immer ein N
                "N",
                // _9112PZONR – ist immer 0000000
                0,
                // _9113PZBEME
                string.Empty,
                // _9114PZANZBE
                0 );

            return new verarbeitenDUZMeldungen2Request( body );
        }

        private ulong GetDepartmentNumber( string department )
        {
            // Left-pads the department to six digits before parsing, so "4711" becomes "004711"
            // and then 4711. A null or empty department becomes 0, and non-numeric text makes
            // ulong.Parse throw FormatException.
            return ulong.Parse( department.EnsureLength( 6, '0', Alignment.Right ), NumberStyles.Integer );
        }

        private ulong GetPersonalNumber( ICashCommandPosition cashCommandPosition )
        {
            // Applies the same pad and parse with eight digits. ValidateCashCommand runs the
            // identical steps, so a validated cash command does not fail here with
            // FormatException.
            return ulong.Parse( cashCommandPosition.CashCommand.Person.PersonnelNo.EnsureLength( 8, '0', Alignment.Right ), NumberStyles.Integer );
        }

        private ulong GetServiceDate( ICashCommandPosition cashCommandPosition )
        {
            // Falls back to the cash command's CashDate when the position has no ServiceDate, and
            // the cast throws if both are null. The yyyyMM text parses to year*100+month, so month
            // 3 gives a number ending in 03.
            var serviceMonth = (DateTime)( cashCommandPosition.ServiceDate ?? cashCommandPosition.CashCommand.CashDate );
            return ulong.Parse( serviceMonth.ToString( "yyyyMM" ) );
        }

        private string GetPaddedCostUnitNumber( ICashCommandPosition cashCommandPosition )
        {
            // Right-pads with spaces to at least eight characters so the fixed Substring offsets
            // below stay in range. A null or empty number becomes eight spaces, and longer numbers
            // keep all their characters.
            return cashCommandPosition.CostUnit.Number.EnsureAltLeastLength( 8, ' ', Alignment.Left );
        }

        private string GetCostUnit_Ressort( ICashCommandPosition cashCommandPosition )
        {
            if ( cashCommandPosition.CostUnit == null ) { return string.Empty; }

            // Characters 0 and 1 of the padded number, for example "12" from "1234" followed by
            // four spaces.
            return GetPaddedCostUnitNumber( cashCommandPosition ).Substring( 0, 2 );
        }

        private string GetCostUnit_Kostenart( ICashCommandPosition cashCommandPosition )
        {
            if ( cashCommandPosition.CostUnit == null ) { return string.Empty; }

            return GetPaddedCostUnitNumber( cashCommandPosition ).Substring( 2, 2 );
        }

        private string GetCostUnit_Kostentraeger( ICashCommandPosition cashCommandPosition )
        {
            if ( cashCommandPosition.CostUnit == null ) { return string.Empty; }

            // Takes everything from index 4 on: "5678" from "12345678", four spaces from a
            // four-character number, and more than four characters when the number is longer than
            // eight.
            return GetPaddedCostUnitNumber( cashCommandPosition ).Substring( 4 );
        }

        private decimal GetTotalCashValue( ICashCommandPosition cashCommandPosition )
        {
            // Math.Round on decimal rounds half to even, so 2.345 becomes 2.34 and 2.355 becomes
            // 2.36.
            return Math.Round( (decimal)cashCommandPosition.CashValue, 2 );
        }

        private decimal GetTotalQuantity( ICashCommandPosition cashCommandPosition )
        {
            // The Amount unit sends the cash value through GetAmount and zeroes this field. Every
            // other unit zeroes the amount instead, so amount and quantity are never both
            // non-zero.
            if ( IsAmount( cashCommandPosition ) ) { return 0; }

            return Math.Round( (decimal)cashCommandPosition.Quantity, 2 );
        }

        private decimal GetAmount( ICashCommandPosition cashCommandPosition )
        {
            if ( !IsAmount( cashCommandPosition ) ) { return 0; }
            return GetTotalCashValue( cashCommandPosition );
        }

        private decimal GetBelegart( ICashCommandPosition cashCommandPosition, decimal defaultValue )
        {
            // Da es Extern angelegte Lohnarten sind, kann davon ausgegangen werden, dass sie auch in CROSS_INPUT eine CDI-Nummer haben UND daher eine Belegart
            if ( !String.IsNullOrEmpty( cashCommandPosition.WageType.InfoType ) &&
                 decimal.TryParse( cashCommandPosition.WageType.InfoType, out decimal infotype ) )
            {
                // Any InfoType that parses as a decimal is sent as it is. A null, empty or
                // unparsable InfoType falls back to defaultValue, which the caller sets to 200.
                return infotype;
            }
            return defaultValue;
        }

        private decimal GetHours( ICashCommandPosition cashCommandPosition )
        {
            if ( !IsInHours( cashCommandPosition ) ) return 0;

            // Turns decimal hours into hours.minutes with the minutes rounded up. For example,
            // 2.26 gives 135.6 minutes, the ceiling is 136, that is 2 hours and 16 minutes, and
            // the result is 2.16. Likewise, 1.5 gives 90 minutes and 1.30.
            var totalMinutes = (int)Math.Ceiling( GetTotalCashValue( cashCommandPosition ) * 60 );
            var hours = totalMinutes / 60;
            var minutes = totalMinutes % 60;
            return hours + ( minutes / 100.0M );
        }

        /// <summary>
        /// The four unit checks exclude each other and are all false when ForeignCurrency is null.
        /// The rounded cash value therefore lands in at most one of the amount, hours, daily fees
        /// or factor fields.
        /// </summary>
        private bool IsInHours( ICashCommandPosition cashCommandPosition )
        {
            return cashCommandPosition.ForeignCurrency != null && cashCommandPosition.ForeignCurrency.CurrencyUnit == CurrencyUnit.InHours;
        }

        private bool IsAmount( ICashCommandPosition cashCommandPosition )
        {
            return cashCommandPosition.ForeignCurrency != null && cashCommandPosition.ForeignCurrency.CurrencyUnit == CurrencyUnit.Amount;
        }

        private bool IsNumberOfDailyFees( ICashCommandPosition cashCommandPosition )
        {
            return cashCommandPosition.ForeignCurrency != null && cashCommandPosition.ForeignCurrency.CurrencyUnit == CurrencyUnit.NumberOfDailyFees;
        }

        private bool IsFactor( ICashCommandPosition cashCommandPosition )
        {
            return cashCommandPosition.ForeignCurrency != null && cashCommandPosition.ForeignCurrency.CurrencyUnit == CurrencyUnit.Factor;
        }

        /// <summary>
        /// Daily fees and factor follow the same rule: the rounded cash value for their own unit
        /// only, otherwise 0.
        /// </summary>
        private decimal GetNumberOfDailyFees( ICashCommandPosition cashCommandPosition )
        {
            if ( !IsNumberOfDailyFees( cashCommandPosition ) ) return 0;

            return GetTotalCashValue( cashCommandPosition );
        }

        private decimal GetFactor( ICashCommandPosition cashCommandPosition )
        {
            if ( !IsFactor( cashCommandPosition ) ) return 0;

            return GetTotalCashValue( cashCommandPosition );
        }
        #endregion
    }
}
