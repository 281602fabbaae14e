/*
 * A wage data export provider reports whether it supports progress and cancellation and raises
 * error and progress events. It exports either through the obsolete file, departments and month
 * overload or through a configuration that returns an ExportResult, and it then gives its protocol
 * and file name.
 */
using System;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Export;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export
{
	public interface IWageDataExportProvider : IConfigurable<string>, IExportProvider
	{
		bool SupportsProgressNotification { get; }

		bool SupportsCancellation { get; }

		event ExportErrorEventHandler ExportError;
		event ExportProgressEventHandler ExportProgressChanged;

		void Cancel();

		bool IsCancelling { get; }

		[Obsolete]
		void ExportData(string fileName, ts_DataDepartment[] departments, YearMonth month);

		ExportResult ExportData(ExportWageDataConfiguration configuration);

		WageExportProtocol GetProtocol();

		string GetFileName();
	}
}
