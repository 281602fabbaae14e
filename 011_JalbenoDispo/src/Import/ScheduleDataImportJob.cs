namespace Jalbeno.Dispo.Import
{
  using System;
  using System.IO;
  using System.Linq;
  using System.Text;
  using Common.Logging;
  using Jalbeno.Core.Import;
  using Jalbeno.DataClasses;
  using Jalbeno.Dispo.Properties;
  using Jalbeno.Framework.Annotations;
  using Jalbeno.Framework.Tools;

  /// <summary>
  /// Job für den Import.
  /// </summary>
  public class ScheduleDataImportJob : ImportDataJob
  {
    private readonly ScheduleDataImportController m_importController;

    private readonly IScheduleDataImportManager m_scheduleDataImportManager;

    private readonly ILog m_log;

    /// <summary>
    /// Initializes a new instance of the <see cref="ScheduleDataImportJob"/> class.
    /// </summary>
    /// <param name="importController">The idp controller.</param>
    /// <param name="scheduleDataImportManager">The idp manager.</param>
    /// <param name="log">The log.</param>
    public ScheduleDataImportJob(
      ScheduleDataImportController importController,
      IScheduleDataImportManager scheduleDataImportManager,
      ILog log)
      : base(log)
    {
      this.m_importController = importController;
      this.m_scheduleDataImportManager = scheduleDataImportManager;
      this.m_log = log;
    }

    /// <inheritdoc />
    protected override char ImportArgumentShortName => ' ';

    /// <inheritdoc />
    protected override string ImportArgumentLongName => "scheduledataimport";

    /// <inheritdoc />
    public override string Name => Resources.ScheduleDataImportJob_Name;

    /// <inheritdoc />
    public override string Description => Resources.ScheduleDataImportJob_Description;

    /// <inheritdoc />
    protected override string ImportArgumentLongNameAlias => "sdi";

    /// <inheritdoc />
    protected override bool SupportsProfiles => true;

    /// <inheritdoc />
    protected override IDataImportController DataImportController => this.m_importController;

    /// <inheritdoc />
    protected override void RunImport(string profileName, string settingsFileName)
    {
      ScheduleDataImportSettings settings;
      // A settings file given on the command line takes priority over the profiles stored in
      // global settings.
      if (!string.IsNullOrEmpty(settingsFileName))
      {
        try
        {
          // The file is read as UTF-8; if it cannot be read or deserialized, the error is logged
          // and the job ends without importing.
          string serializedSettings = File.ReadAllText(settingsFileName, Encoding.UTF8);
          settings = ts_Serialization.DeserializeFromXmlString<ScheduleDataImportSettings>(serializedSettings);
        }
        catch (Exception ex)
        {
          this.m_log.Error(c => c("Error Loading Settings from File '{0}'.", settingsFileName), ex);
          return;
        }
      }
      else
      {
        var profiles = ts_DataSetting_C.GetGlobalSettings(@"ScheduleDataImport");

        settings = this.GetProfileSettings(profiles, profileName);
      }

      // Null reaches this point when the profile lookup finds nothing and has already logged the
      // reason.
      if (settings == null)
      {
        return;
      }

      // The controller comes from the provider named in the settings, not from the injected
      // m_importController, so the role check and run use that provider.
      IScheduleDataImportController controller = this.m_scheduleDataImportManager.GetProvider(settings.ScheduleDataImportProviderId).CreateImportController();
      if (!controller.CanImport())
      {
        this.m_log.Warn(handler => handler("Import canceled because User has not enough permissions."));
        return;
      }

      controller.RunImport(settings);
    }

    /// <summary>
    /// Bestimmt die zu verwendenden Settings anhand des angegebenen Profil-Namens. Falls kein Profil-Name überegeben wurde, werden auf
    /// Grund der aktuellen Anzahl Profilen, die Settings aufgelöst.
    /// </summary>
    /// <remarks>
    /// 0 Profile: Fehlermeldung ins Log-File.
    /// 1 Profil: Dieses wird verwendet.
    /// n Profile: Standard-Profil (Name 'Standard') wird verwendet.
    /// </remarks>
    /// <param name="profiles">Alle XSD-Profile</param>
    /// <param name="profileName">The profile name.</param>
    /// <returns>Import-Settings oder <c>NULL</c> wenn kein Setting bestimmt werden kann.</returns>
    [CanBeNull]
    private ScheduleDataImportSettings GetProfileSettings(ts_DataSetting_C.SettingList profiles, [CanBeNull] string profileName)
    {
      // An explicit profile name is used as it is, even when only one profile exists.
      if (!string.IsNullOrEmpty(profileName))
      {
        ScheduleDataImportSettings result = profiles.GetSetting<ScheduleDataImportSettings>(profileName);

        if (result == null)
        {
          this.m_log.Error(handler => handler("Profile {0} not found.", profileName));
        }

        return result;
      }

      if (profiles.Count == 0)
      {
        this.m_log.Error(handler => handler("There are now profiles found."));
        return null;
      }

      // With several profiles and no name given, only the one called "Standard" is chosen; there
      // is no fallback to the first profile.
      if (profiles.Count > 1)
      {
        var setting = profiles.GetSetting<ScheduleDataImportSettings>(@"Standard");

        if (setting == null)
        {
          this.m_log.Error(handler => handler("Could not find default Profile with name Standard."));
        }

        return setting;
      }

      // Count is exactly 1 at this point, so First cannot throw.
      return profiles.GetSettings<ScheduleDataImportSettings>().First();
    }
  }
}
