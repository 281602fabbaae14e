namespace Jalbeno.Dispo.Import
{
	using System;
	using System.Text;

    using Core.Import;

	using Framework.Validation;

	using DataClasses.Plan;

	/// <summary>
	/// An interface for an import provider, which reads a schedule from an export file.
	/// </summary>
	public interface IScheduleDataImportProvider : IImportProvider
	{
		string GetDownloadTargetFileName();

		string GetImportFileExtension();

		/// <summary>
		/// Log text and warnings are appended to the two builders passed in, not returned.
		/// </summary>
		FileImportResult ImportFromFile(string fileName, Encoding fileEncoding, IDataImportSettings settings, StringBuilder logBuilder, StringBuilder warningsBuilder);

		/// <summary>
		/// This method is called at every import. 
		/// It is used to configurate the behavior of the provider.
		/// </summary>
		void Configure(IDataImportSettings settings);

		/// <summary>
		/// This method is called at the start and end of an import and should log the time depending information which were configured.
		/// </summary>
		void LogCustomConfiguration(StringBuilder logBuilder, IDataImportSettings settings);

		/// <summary>
		/// The ref uri lets the provider move on to the next download address; false ends the
		/// download loop.
		/// </summary>
		bool HasMoreFilesToDownLoad(string targetFile, ref Uri uri);

		/// <summary>
		/// Provides a fresh settings object that is checked through Validate.
		/// </summary>
		IScheduleDataImportProviderSettings GetNewSettings();

		IScheduleDataImportController CreateImportController();

		/// <summary>
		/// Returns the type name for the UserControl which is used to configure the import provider, for example in the import dialog.
		/// </summary>
		string GetSettingsControlTypeName();
	}

	/// <summary>
	/// A specific settings object for the schedule import.
	/// </summary>
	public interface IScheduleDataImportProviderSettings
	{
		ValidationResult Validate();
	}
}
