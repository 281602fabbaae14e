/*
 * Runs a schedule data import through a provider picked per run from the settings. Configure
 * resolves the provider by the settings' provider id, configures it and starts an empty warnings
 * buffer. The download, file selection, per-file import and custom logging overrides then pass
 * straight to that provider, so they depend on Configure having run first. Warnings the provider
 * writes during file imports are collected and, in FinalizeImport, mailed to the configured
 * receivers. Mail errors only go to the import log and the logger; they are not rethrown.
 */
namespace Jalbeno.Dispo.Import
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Text;
  using Common.Logging;
  using Jalbeno.Core.Import;
  using Jalbeno.Core.Mailing;
  using Jalbeno.Core.Settings;
  using Jalbeno.Dispo.Properties;
  using Jalbeno.Framework.Extensions;
  using Uri = System.Uri;

  /// <summary>
  ///   Importiert Termindaten über den konfigurierten Provider.
  /// </summary>
  public class ScheduleDataImporter : DataImporter
  {
    private readonly ILog m_logger;

    private readonly IScheduleDataImportManager m_scheduleDataImportManager;

    private readonly ISettingsService m_settingsService;

    /// <summary>
    /// Null until Configure sets it; every delegating override below dereferences it.
    /// </summary>
    private IScheduleDataImportProvider m_scheduleDataImportProvider;

    /// <summary>
    /// Filled by the provider through ImportFromFile and read once in FinalizeImport.
    /// </summary>
    private StringBuilder m_warningsBuilder;

    /// <summary>
    /// Initializes a new instance of the <see cref="ScheduleDataImporter" /> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="scheduleDataImportManager">The idp manager.</param>
    /// <param name="settingsService">The settings service.</param>
    public ScheduleDataImporter(ILog logger, IScheduleDataImportManager scheduleDataImportManager, ISettingsService settingsService)
    {
      this.m_logger = logger;
      this.m_scheduleDataImportManager = scheduleDataImportManager;
      this.m_settingsService = settingsService;
    }

    /// <inheritdoc />
    protected override string GetDownloadTargetFileName()
    {
      return this.m_scheduleDataImportProvider.GetDownloadTargetFileName();
    }

    /// <inheritdoc />
    protected override IEnumerable<FileInfo> GetFilesToImport(DirectoryInfo directory)
    {
      var extension = this.m_scheduleDataImportProvider.GetImportFileExtension();
      // FileInfo.Extension includes the leading dot, so the provider's extension is compared in
      // that form; only the top directory is searched, not subdirectories.
      return directory.GetFiles().Where(fi => fi.Extension.EqualsIC(extension));
    }

    /// <inheritdoc />
    protected override FileImportResult ImportFromFile(string fileName, Encoding fileEncoding, IDataImportSettings settings, StringBuilder logBuilder)
    {
      return this.m_scheduleDataImportProvider.ImportFromFile(fileName, fileEncoding, settings, logBuilder, this.m_warningsBuilder);
    }

    /// <inheritdoc />
    protected override void Configure(IDataImportController importController, IDataImportSettings settings)
    {
      // Throws InvalidCastException if the settings are of another IDataImportSettings type.
      ScheduleDataImportSettings scheduleDataImportSettings = (ScheduleDataImportSettings)settings;

      IScheduleDataImportProvider provider = this.m_scheduleDataImportManager.GetProvider(scheduleDataImportSettings.ScheduleDataImportProviderId);
      provider.Configure(settings);

      this.m_scheduleDataImportProvider = provider;
      // A new buffer per Configure keeps warnings from an earlier run on the same instance out of
      // this run's mail.
      this.m_warningsBuilder = new StringBuilder();
    }

    /// <inheritdoc />
    protected override void LogCustomConfiguration(StringBuilder logBuilder, IDataImportSettings settings)
    {
      this.m_scheduleDataImportProvider.LogCustomConfiguration(logBuilder, settings);
    }

    /// <inheritdoc />
    protected override bool HasMoreFilesToDownLoad(string targetFile, ref Uri uri)
    {
      return this.m_scheduleDataImportProvider.HasMoreFilesToDownLoad(targetFile, ref uri);
    }

    /// <inheritdoc />
    protected override void FinalizeImport(IDataImportController importController, IDataImportSettings settings, StringBuilder logBuilder)
    {
      ScheduleDataImportSettings scheduleDataImportSettings = (ScheduleDataImportSettings)settings;
      // With no receivers or no warnings, no mail is tried and nothing is added to the log.
      if (string.IsNullOrEmpty(scheduleDataImportSettings.EmailReceivers))
      {
        return;
      }

      string warnings = this.m_warningsBuilder.ToString();
      if (string.IsNullOrEmpty(warnings))
      {
        return;
      }

      SmtpMailerService mailerService = SmtpMailerService.CreateForSystemNotifications(this.m_settingsService);
      // Missing or invalid mail configuration is noted in the import log instead of failing the
      // import.
      if (!mailerService.ValidateSettings().IsValid)
      {
        logBuilder.AppendLine(Resources.ScheduleDataImporter_LogText_SendMailFailedMissingConfiguration);
        return;
      }

      try
      {
          // Either separator works and empty entries are dropped, e.g. "a;b,,c" gives "a", "b" and
          // "c"; spaces around an entry are kept.
          var receivers = scheduleDataImportSettings.EmailReceivers.Split([";", ","], StringSplitOptions.RemoveEmptyEntries);        
          var subject = string.Format(Resources.ScheduleDataImporter_MailSubject, DateTime.Now);
          var body = string.Format(Resources.ScheduleDataImporter_MailBody, warnings);
          mailerService.SendMailTo(receivers, null, null, subject, body, null, false);
          logBuilder.AppendLine(Resources.ScheduleDataImporter_LogText_SendMailSucceeded);
      }
      catch (Exception ex)
      {
        // A failed send leaves the import result untouched; the error goes to the import log and,
        // with its exception, to the logger.
        logBuilder.AppendLine(Resources.ScheduleDataImporter_LogText_SendMailFailed);
        this.m_logger.Error(handler => handler("Send mail failed."), ex);
      }
    }
  }
}
