// ReSharper disable once CheckNamespace
namespace Jalbeno.Dispo.Payment.Export
{
	using DataClasses.CashCommand;

	using Framework.Validation;

	/// <summary>
	/// Validation split into three levels: cash command, single position and export settings.
	/// </summary>
	public interface ILBVBWOneTimePaymentValidator
	{
		ValidationResult ValidateCashCommand(ts_DataCashCommand cashCommand);

		/// <summary>
		/// validateCashCommand defaults to true; passing false limits the check to the position.
		/// </summary>
		ValidationResult ValidateCashCommandPosition(ICashCommandPosition position, bool validateCashCommand = true);

		ValidationResult ValidateSettings(LBVBWOneTimePaymentWebserviceExportSettings settings);
	}
}
