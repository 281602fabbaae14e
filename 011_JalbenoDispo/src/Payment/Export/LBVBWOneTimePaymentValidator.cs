/*
 * Checks settings, cash commands and positions before the DUZ export and collects every problem
 * instead of stopping at the first one. Each method builds a fresh list and returns Succeeded when
 * it stays empty, otherwise Failed with all messages. The checks match what the converter relies
 * on: a parsable padded personnel number, a WageType, a ForeignCurrency unit and numeric
 * department values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Dispo.Payment.Export
{
    public class LBVBWOneTimePaymentValidator : ILBVBWOneTimePaymentValidator
    {
        #region Public methods

        public ValidationResult ValidateCashCommandPosition( ICashCommandPosition position, bool validateCashCommand = true )
        {
            IList<string> validationErrors = new List<string>();

            // With the default true, the cash command is checked again for every position, so a
            // personnel-number error is repeated under each of its positions.
            if ( validateCashCommand )
            {
                var cashCommandValidationResult = ValidateCashCommand( position.CashCommand );
                if ( !cashCommandValidationResult.IsValid ) { validationErrors.AddRange( cashCommandValidationResult.ValidationErrors ); }
            }

            // Without ForeignCurrency the converter would put the cash value in none of the unit
            // fields, and without WageType it would fail on WageType.Number.
            if ( position.ForeignCurrency == null ) { validationErrors.Add( "Die Einheit ist nicht Angegeben" ); }
            if ( position.WageType == null ) { validationErrors.Add( Properties.Resources.LBVBWOneTimePaymentValidator_WageTypeMissing ); }

            return validationErrors.Count == 0 ? ValidationResult.Succeeded() : ValidationResult.Failed( validationErrors );
        }

        public ValidationResult ValidateCashCommand( ts_DataCashCommand cashCommand )
        {
            IList<string> validationErrors = new List<string>();

            // Personalnummer muss korrektem Zahlenformat entsprechen
            var personnelNoString = cashCommand.Person.PersonnelNo.EnsureLength( 8, '0', Alignment.Right );
            // Uses the same eight-digit padding and ulong.Parse as GetPersonalNumber, so text the
            // export could not parse fails here first. A null or empty number pads to zeros and
            // passes.
            try
            {
                ulong.Parse( personnelNoString, NumberStyles.Integer );
            }
            catch ( FormatException )
            {
                validationErrors.Add( String.Format( Properties.Resources.LBVBWOneTimePaymentValidator_FormatOfPersonalNumberInvalid, cashCommand.Person.KeyName ) );
            }

            return validationErrors.Count == 0 ? ValidationResult.Succeeded() : ValidationResult.Failed( validationErrors );
        }

        public ValidationResult ValidateSettings( LBVBWOneTimePaymentWebserviceExportSettings settings )
        {
            IList<string> validationErrors = new List<string>();

            // Each of the three settings yields either a not-specified or an invalid-format
            // message, and a null settings object yields all three not-specified messages.
            if ( !String.IsNullOrEmpty( settings?.Department ) )
            {
                // Must parse as an unsigned integer, because GetDepartmentNumber later pads and
                // parses the department as a ulong.
                if ( !ulong.TryParse( settings.Department, NumberStyles.Integer, CultureInfo.InvariantCulture, out _ ) )
                {
                    validationErrors.Add( Properties.Resources.LBVBWOneTimePaymentValidator_ValidateSettings_DepartmentInvalidFormat );
                }
            }
            else
            {
                validationErrors.Add( Properties.Resources.LBVBWOneTimePaymentValidator_ValidateSettings_DepartmentNotSpecified );
            }

            if ( !String.IsNullOrEmpty( settings?.ManagingDepartment ) )
            {
                if ( !ulong.TryParse( settings.ManagingDepartment, NumberStyles.Integer, CultureInfo.InvariantCulture, out _ ) )
                {
                    validationErrors.Add( Properties.Resources.LBVBWOneTimePaymentValidator_ValidateSettings_ManagingDepartmentInvalidFormat );
                }
            }
            else
            {
                validationErrors.Add( Properties.Resources.LBVBWOneTimePaymentValidator_ValidateSettings_ManagingDepartmentNotSpecified );
            }

            if ( !String.IsNullOrEmpty( settings?.WebserviceAddress ) )
            {
                // Only absolute URIs pass, since CreateClient builds the EndpointAddress directly
                // from this text.
                if ( !Uri.TryCreate( settings.WebserviceAddress, UriKind.Absolute, out _ ) )
                {
                    validationErrors.Add( Properties.Resources.LBVBWOneTimePaymentValidator_ValidateSettings_WebserviceInvalidFormat );
                }
            }
            else
            {
                validationErrors.Add( Properties.Resources.LBVBWOneTimePaymentValidator_ValidateSettings_WebserviceNotSpecified );
            }

            return validationErrors.Count == 0 ? ValidationResult.Succeeded() : ValidationResult.Failed( validationErrors );
        }

        #endregion
    }
}
