/*
 * Exports the uncleared positions of unlocked, uncleared cash commands to the DUZ webservice, one
 * request per position. Invalid settings make Export fail before any client is built. Each
 * position is validated, sent through a single client and classified by its return code; unless
 * rejected, it is marked cleared and saved. All messages go into one builder, with each cash
 * command's header written once, and exportHasErrors decides between partial success and success.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common.Logging;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Payment.Export
{
    public class LBVBWOneTimePaymentWebserviceExporter : ILBVBWOneTimePaymentWebserviceExporter
    {
        #region Instance variables

        private readonly ILBVBWOneTimePaymentWebserviceClientFactory m_webserviceClientFactory;
        private readonly ILBVBWOneTimePaymentValidator               m_validator;
        private readonly ILog                                        m_log;

        #endregion

        #region Constructors

        public LBVBWOneTimePaymentWebserviceExporter( ILBVBWOneTimePaymentWebserviceClientFactory webserviceClientFactory, 
                                                      ILBVBWOneTimePaymentValidator validator, 
                                                      ILog log )
        {
            m_webserviceClientFactory = webserviceClientFactory;
            m_validator = validator;
            m_log = log;
        }

        #endregion

        #region Public methods

        public OperationResult<string> Export( LBVBWOneTimePaymentWebserviceExportSettings settings, IEnumerable<ts_DataCashCommand> cashCommands )
        {
            // Settings errors stop the whole export, and the failure text lists every settings
            // error under the settings-invalid heading.
            var settingsValidationResult = m_validator.ValidateSettings( settings );
            if ( !settingsValidationResult.IsValid )
            {
                var failureMessageBuilder = new StringBuilder();
                failureMessageBuilder.AppendValidationErrors( settingsValidationResult, Properties.Resources.LBVBWOneTimePaymentValidator_SettingsInvalid );
                return OperationResult.Failed<string>( failureMessageBuilder.ToString() );
            }
            
            // One client, and therefore one proxy, serves every position of this run.
            var client = m_webserviceClientFactory.CreateClient( settings.WebserviceAddress, settings.BindingType, settings.ProxyUsage );

            var warningMessageBuilder = new StringBuilder();
            var exportHasErrors = false;
            foreach ( var cashCommand in cashCommands )
            {
                // Locked or cleared cash commands are skipped entirely, and cleared positions are
                // skipped below, so a rerun sends only positions not yet cleared.
                if ( cashCommand.IsLocked || cashCommand.IsCleared ) { continue; }

                // Tracked per cash command so that AppendCashCommandInfo writes the header once,
                // before its first position message, however many positions report.
                var cashCommandHasBeenProcessed = false;
                
                foreach ( var position in cashCommand.Positions )
                {
                    if ( position.IsCleared ) { continue; }

                    // Positionsdaten prüfen
                    var validationResult = m_validator.ValidateCashCommandPosition( position );
                    // An invalid position is reported and skipped without a request. It stays
                    // uncleared, so the next run picks it up again.
                    if ( !validationResult.IsValid )
                    {
                        exportHasErrors = true;
                        
                        if ( !cashCommandHasBeenProcessed )
                        {
                            warningMessageBuilder.AppendCashCommandInfo( cashCommand );
                            cashCommandHasBeenProcessed = true;
                        }
                        warningMessageBuilder.AppendPositionValidationErrors( position, validationResult );
                        continue;
                    }
                    
                    // Sending, classifying and saving all sit inside this try, so an exception
                    // affects only the current position and the loop goes on with the next one.
                    try
                    {
                        // Position exportieren
                        var ( returnCode, returnErrorText, returnDurationCalculationPeriod ) = client.Export( settings.Department, settings.ManagingDepartment, position );

                        // IDuz-Exception behandeln
                        if ( returnCode < 0 || returnCode >= 1000 )
                        {
                            // Codes below 0 or from 1000 up count as unknown errors: they are
                            // flagged, reported and left uncleared through continue.
                            exportHasErrors = true;
                            if ( !cashCommandHasBeenProcessed )
                            {
                                warningMessageBuilder.AppendCashCommandInfo( cashCommand );
                                cashCommandHasBeenProcessed = true;
                            }
                            // The format resource receives the code and error text. The content
                            // and warning messages below also receive the calculation period.
                            warningMessageBuilder.AppendPositionError( position, String.Format( Properties.Resources.LBVBWOneTimePaymentWebserviceExporter_Export_WebserviceReturnedUnknownError, returnCode, returnErrorText ) );
                            continue;
                        }
                        // Fehlerhafte Parameter
                        if ( returnCode >= 1 && returnCode <= 100 )
                        {
                            // Parameter errors from 1 to 100 are handled the same way: flagged and
                            // left uncleared.
                            exportHasErrors = true;
                            if ( !cashCommandHasBeenProcessed )
                            {
                                warningMessageBuilder.AppendCashCommandInfo( cashCommand );
                                cashCommandHasBeenProcessed = true;
                            }
                            warningMessageBuilder.AppendPositionError( position, String.Format( Properties.Resources.LBVBWOneTimePaymentWebserviceExporter_Export_WebserviceReturnedParameterError, returnCode, returnErrorText ) );
                            continue;
                        }
                        // Fehler bei der Datenverarbeitung
                        else if ( returnCode >= 101 && returnCode <= 999 )
                        {
                            // Content errors from 101 to 999 are reported but do not set
                            // exportHasErrors or skip clearing, so the position is not sent again.
                            if ( !cashCommandHasBeenProcessed )
                            {
                                warningMessageBuilder.AppendCashCommandInfo( cashCommand );
                                cashCommandHasBeenProcessed = true;
                            }
                            warningMessageBuilder.AppendPositionError( position, String.Format( Properties.Resources.LBVBWOneTimePaymentWebserviceExporter_Export_WebserviceReturnedContentError, returnCode, returnErrorText, returnDurationCalculationPeriod ) );
                        }
                        // Warnung: Es wurden Daten verarbeitet, aber trotzdem eine Meldung erzeugt. 
                        else if ( returnCode == 0 && !String.IsNullOrEmpty( returnErrorText ) )
                        {
                            // Code 0 with text is only a warning and the position is still
                            // cleared. Code 0 without text reports nothing.
                            if ( !cashCommandHasBeenProcessed )
                            {
                                warningMessageBuilder.AppendCashCommandInfo( cashCommand );
                                cashCommandHasBeenProcessed = true;
                            }
                            warningMessageBuilder.AppendPositionError( position, String.Format( Properties.Resources.LBVBWOneTimePaymentWebserviceExporter_Export_WebserviceReturnedWarning, returnCode, returnErrorText, returnDurationCalculationPeriod ) );
                        }

                        // Position als verarbeitet markieren
                        position.IsCleared = true;

                        // A failed save is reported and sets exportHasErrors, because the position
                        // was already sent; it stays uncleared in storage and may be sent
                        // again.
                        if ( !position.Save( out var failureReason ) )
                        {
                            exportHasErrors = true;
                            if ( !cashCommandHasBeenProcessed )
                            {
                                warningMessageBuilder.AppendCashCommandInfo( cashCommand );
                                cashCommandHasBeenProcessed = true;
                            }
                            warningMessageBuilder.AppendPositionError( position, String.Format( Properties.Resources.LBVBWOneTimePaymentWebserviceExporter_Export_SavePositionFailed, failureReason ) );
                        }
                    }
                    catch ( Exception ex )
                    {
                        // Logs the exception with the position description and the person, then
                        // adds its type name and message to the returned text. The loop continues
                        // with the next position.
                        m_log.Error( String.Format( Properties.Resources.LBVBWOneTimePaymentWebserviceExporter_Export_ExportToWebserviceFailed, position.Description, cashCommand.Person.ToString() ), ex );

                        exportHasErrors = true;
                        if ( !cashCommandHasBeenProcessed )
                        {
                            warningMessageBuilder.AppendCashCommandInfo( cashCommand );
                            cashCommandHasBeenProcessed = true;
                        }
                        warningMessageBuilder.AppendPositionError( position, $"[{ex.GetType().FullName}] {ex.Message}" );
                    }
                }
            }

            if ( exportHasErrors )
            {
                // Any flagged problem, whether an invalid position, a rejected code, a failed save
                // or an exception, yields PartiallySucceeded carrying the collected text.
                return OperationResult.PartiallySucceeded<string>( warningMessageBuilder.ToString(), Properties.Resources.LBVBWOneTimePaymentWebserviceExporter_Export_ExportPartiallySucceeded );
            }
            
            // Success can still carry warning text from content errors or warnings.
            return OperationResult.Succeeded<string>( warningMessageBuilder.ToString() );
            
        }

        #endregion
    }
}
