/*
 * Static helpers for imports. They read the non-blank column names of a file, look up a field's
 * configuration type from its attribute, run an import with settings from an explicit file or from
 * the controller's auto settings, and load settings from a UTF-8 XML file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Common.Logging;
using Jalbeno.Core.Import.DataProvider;

using Jalbeno.Framework.Annotations;

using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Import
{
	public static class ImportUtilities
	{
		[CanBeNull]
		public static Type GetFieldConfigurationType(IImportField field)
		{
			ImportFieldConfigurationTypeAttribute configurationTypeAttribute = field.GetType().GetAttribute<ImportFieldConfigurationTypeAttribute>();
			return configurationTypeAttribute?.ConfigurationType;
		}

		public static IList<string> ReadFieldNames(string fileName)
		{
			DataTableFileDataImporter importer = new DataTableFileDataImporter();

			var result = new FileImportResult();
			
			var importLog = new StringBuilder();
			
			// The null argument, the result tallies and the log are not used afterwards; only the
			// table's columns matter.
			DataTable dataTable = importer.GetTable(fileName, null, ref result, ref importLog);

			IList<string> fieldNames = new List<string>(dataTable.Columns.Count);

			foreach (DataColumn column in dataTable.Columns)
			{
				// Blank or whitespace-only column names are skipped, so the list can be shorter
				// than the column count.
				if (string.IsNullOrWhiteSpace(column.ColumnName))
					continue;

				fieldNames.Add(column.ColumnName);
			}

			return fieldNames;
		}

		public static void RunImport(IDataImportController importController, [CanBeNull] string settingsFileName, ILog log)
		{
			// The permission check comes first, so no settings are loaded for a user who cannot
			// import.
			if (!importController.CanImport())
			{
				log.Warn(handler =>
				{
					handler("Import canceled because User has not enough permissions.");
				});

				return;
			}

			IDataImportSettings settings;

			// An explicit settings file takes precedence. If loading it throws, the error is
			// logged and the run stops; auto settings are not tried as a fallback.
			if (!String.IsNullOrEmpty(settingsFileName))
			{
				try
				{
					settings = importController.LoadSettingsFromFile(settingsFileName);
				}
				catch (Exception e)
				{
					log.Error(handler =>
					{
						handler("Error Loading Settings from File \'{0}\'.", settingsFileName);
					}, e);

					return;
				}
			}
			else
			{
				settings = importController.LoadAutoSettings();
			}

			// A null from either loader ends the run without any log entry.
			if (settings == null)
				return;

			importController.RunImport(settings);
		}

		[CanBeNull]
		public static IDataImportSettings LoadSettingsFromFile(IDataImportController dataImportController, string fileName)
		{
			// A missing file and any read or deserialize error both give null, so callers cannot
			// tell them apart.
			if(!File.Exists(fileName))
				return null;

			try
			{
				string data = File.ReadAllText(fileName, Encoding.UTF8);
				var importSettings = (IDataImportSettings) ts_Serialization.DeserializeFromXmlString(dataImportController.GetSettingsType(), data);

				var supportedFileEncodings = dataImportController.GetSupportedFileEncodings();

				// A null list accepts any encoding. Otherwise an encoding missing from the list is
				// replaced by the list's first entry.
				if (supportedFileEncodings != null && !supportedFileEncodings.Contains(importSettings.FileEncoding))
					importSettings.FileEncoding = supportedFileEncodings[0];

				return importSettings;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
