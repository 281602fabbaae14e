/*
 * Base class for data-cleaning rules backed by a stored procedure. Subclasses supply the id, name,
 * order, settings control type, procedure name and a parameter builder. The base provides the
 * settings type and creates a new TSettings. GetCleaningInfo and PerformCleaning both cast the
 * settings, validate them, return the validation message if validation fails, and otherwise run
 * the procedure and return its scalar result as text.
 */
using System;
using System.Data.SqlClient;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core.DataCleaning
{
	public abstract class StoredProcedureDataCleaningRule<TSettings> : IDataCleaningRule where TSettings : new()
	{
		#region IDataCleaningRule Members

		public abstract string Id { get; }

		public abstract string SettingsControlTypeName { get; }

		[LocalizationRequired]
		public abstract string Name { get; }

		public abstract int OrderIndex { get; }

		public Type SettingsType
		{
			get { return typeof(TSettings); }
		}

		public virtual object CreateNewSettings()
		{
			return new TSettings();
		}

		public string GetCleaningInfo(object settings)
		{
			// The cast comes before validation, so settings of the wrong type throw
			// InvalidCastException instead of producing a validation message.
			var typedSettings = (TSettings)settings;

			var validation = ValidationHelper.ValidateObject(settings);
			if (!validation.IsValid)
			{
				return ValidationHelper.GetDialogErrorMessage(validation);
			}

			// Passing true for infoOnly is the only difference from PerformCleaning, which passes
			// false to the same parameter builder and procedure.
			SqlParameter[] parameters = GetStoredProcedureParameters(typedSettings, true);
			int result = ts_evt.aktConnection.PerformExecuteProcedureScalar(StoredProcedureName, parameters);
			return result.ToString();
		}

		/// <summary>
		/// Performs the cleaning.
		/// </summary>
		/// <param name="settings">Instance of <see cref="SettingsType"/>.</param>
		public string PerformCleaning(object settings)
		{
			var typedSettings = (TSettings)settings;

			var validation = ValidationHelper.ValidateObject(settings);
			if (!validation.IsValid)
			{
				return ValidationHelper.GetDialogErrorMessage(validation);
			}

			SqlParameter[] parameters = GetStoredProcedureParameters(typedSettings, false);
			try
			{
				int result = ts_evt.aktConnection.PerformExecuteProcedureScalar(StoredProcedureName, parameters);
				return result.ToString();
			}
			catch (SqlException x)
			{
				Console.WriteLine(x);
				throw;
			}
		}

		#endregion

		[NotNull]
		protected abstract string StoredProcedureName { get; }

		[NotNull, ItemNotNull]
		protected abstract SqlParameter[] GetStoredProcedureParameters(TSettings settings, bool infoOnly);
	}
}
