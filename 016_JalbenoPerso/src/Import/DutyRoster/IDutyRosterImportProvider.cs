/*
 * An import provider for duty rosters. It names its download target file and import extension, and
 * imports a file with a given encoding and settings while writing log and warning text into the
 * builders passed in. It also configures itself from settings and creates its settings and import
 * controller.
 */
using System;
using System.Text;
using Jalbeno.Core.Import;
using Jalbeno.Framework;

namespace Jalbeno.Perso.Import.DutyRoster
{
    public interface IDutyRosterImportProvider : IImportProvider
    {
        string GetDownloadTargetFileName();
        string GetImportFileExtension();
        FileImportResult ImportFromFile(string fileName, Encoding fileEncoding, IDataImportSettings settings, StringBuilder logBuilder, StringBuilder warningsBuilder);

        void Configure(IDataImportSettings settings);
        void LogCustomConfiguration(StringBuilder logBuilder, IDataImportSettings settings);
        /// <summary>
        /// The uri is passed by reference, so an implementation can replace it for the next
        /// download.
        /// </summary>
        bool HasMoreFilesToDownLoad(string targetFile, ref Uri uri);
        TabularDataDutyRosterImportProviderSettings GetNewSettings();
        DutyRosterImportController CreateImportController();

        /// <summary>
        /// Returns the AssemblyQualifiedName of a <see cref="DutyRosterImportProviderControl"/>-derived control type to be used for the <see cref="Core.TableImport.ImportOptionPage.LeasingPage.SettingsControl"/> 
        /// </summary>
        string GetSettingsControlTypeName();
    }
}
