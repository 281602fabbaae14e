namespace Jalbeno.Dispo.Import
{
  using System;
  using Jalbeno.Core.Import;
  using Jalbeno.Core.InversionOfControl;
  using Jalbeno.DataClasses;
  using Jalbeno.Dispo.Properties;
  using Jalbeno.Framework.Annotations;

  /// <summary>
  /// Der DataImportController abstrahiert den 'eigentlichen' Datenimport, so dass er in verschiedenen Benutzerschnittstellen aufgerufen werden kann.
  /// </summary>
  public class ScheduleDataImportController : DataImportController, IScheduleDataImportController
  {
    /// <summary>
    /// Occurs when save schedule data import settings.
    /// </summary>
    public event EventHandler<ScheduleDataImportSettingsEventArgs> SaveScheduleDataImportSettings;

    /// <summary>
    /// Occurs when load schedule data import settings.
    /// </summary>
    public event EventHandler<ScheduleDataImportSettingsEventArgs> LoadScheduleDataImportSettings;

    /// <summary>
    /// Occurs when initialize import name.
    /// </summary>
    public event EventHandler<ScheduleDataImportInitializeImportNameEventArgs> InitializeImportName;

    /// <summary>
    /// Speichert für Jobs die Standard-Werte des Datenimportvorgangs.
    /// </summary>
    /// <param name="settings">Einstellungen des Datenimports</param>
    public override void SaveAutoSettings(IDataImportSettings settings)
    {
      // The cast throws InvalidCastException if settings of any other IDataImportSettings type are
      // passed in.
      ScheduleDataImportSettingsEventArgs args = new ScheduleDataImportSettingsEventArgs((ScheduleDataImportSettings)settings);
      // Saving is done entirely by the subscriber; with no handler attached nothing is stored and
      // no error is raised.
      this.OnSaveScheduleDataImportSettings(args);
    }

    /// <summary>
    /// Lädt für Jobs die automatischen Standard-Werte des Datenimportvorgangs.
    /// </summary>
    /// <returns>
    /// Die Einstellungen für den Datenimport
    /// </returns>
    [CanBeNull]
    public override IDataImportSettings LoadAutoSettings()
    {
      // The args start with Settings null, so a missing or silent handler makes this method return
      // null.
      ScheduleDataImportSettingsEventArgs args = new ScheduleDataImportSettingsEventArgs();
      this.OnLoadScheduleDataImportSettings(args);
      ScheduleDataImportSettings settings = args.Settings;
      if (settings != null)
      {
        // The encoding is forced to Ansi after loading, whatever was stored, because Ansi is the
        // only encoding this controller offers.
        settings.FileEncoding = FileEncoding.Default;
      }

      return settings;
    }

    /// <summary>
    /// Holt oder setzt ob mehrere Profile unterstützt werden
    /// </summary>
    /// <value>
    /// <c>true</c> wenn mehrere Profile unterstützt werden; sonst <c>false</c>.
    /// </value>
    public override bool SupportsMultiSettings => false;

    /// <summary>
    /// Without multiple profiles there are no named settings: the one profile is the job's auto settings.
    /// </summary>
    public override System.Collections.Generic.List<string> GetSettingNames() => new System.Collections.Generic.List<string>();

    public override IDataImportSettings GetSetting(string name) => this.LoadAutoSettings();

    public override void AddOrSetSetting(string name, IDataImportSettings setting) => this.SaveAutoSettings(setting);

    public override void DeleteSetting(string name) => throw new NotSupportedException();

    /// <summary>
    /// Holt den Namen des import Settings controls, welches erstellt werden soll
    /// </summary>
    /// <returns>
    /// Name des import settings controls
    /// </returns>
    public override string GetSettingsControlTypeName()
    {
      // This throws NullReferenceException if SetProvider has not been called first, unlike
      // GetHelpTopic, which returns null in that case.
      return this.m_provider.GetSettingsControlTypeName();
    }

    /// <summary>
    /// Checks if User has permissions for this ImportController.
    /// </summary>
    /// <returns>true if user has permissions.</returns>
    public override bool CanImport()
    {
      // The user may import only as a member of the "Konfigurieren" database role; the job checks
      // this before running and cancels otherwise.
      return DataClasses.Global.ts_evt.Security.IsMemberInDatabaseRole("Konfigurieren");
    }

    /// <summary>
    /// Returns all supported file encodings
    /// </summary>
    /// <returns>Array with all supported file encodings.</returns>
    [NotNull]
    public override FileEncoding[] GetSupportedFileEncodings()
    {
      // Keep this list in step with the Ansi values set in LoadAutoSettings and CreateNewSettings.
      return new[] { FileEncoding.Default };
    }

    /// <summary>
    /// Gets the help topic, which is the type name of the provider.
    /// </summary>
    /// <returns>
    /// The help topic.
    /// </returns>
    public override string GetHelpTopic()
    {
      // Null-conditional, so with no provider set the help topic is null and no exception is
      // thrown.
      return this.m_provider?.GetType().Name;
    }

    /// <summary>
    /// Raises the <see cref="SaveScheduleDataImportSettings"/> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
    protected virtual void OnSaveScheduleDataImportSettings(ScheduleDataImportSettingsEventArgs e)
    {
      this.SaveScheduleDataImportSettings?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="LoadScheduleDataImportSettings"/> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
    protected virtual void OnLoadScheduleDataImportSettings(ScheduleDataImportSettingsEventArgs e)
    {
      // The handler is expected to set e.Settings; the caller reads it back after the invoke
      // returns.
      this.LoadScheduleDataImportSettings?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the <see cref="InitializeImportName"/> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
    protected virtual void OnInitializeImportName(ScheduleDataImportInitializeImportNameEventArgs e)
    {
      this.InitializeImportName?.Invoke(this, e);
    }

    /// <summary>
    /// This is set only through SetProvider; CreateNewSettings and GetSettingsControlTypeName need
    /// it to be non-null.
    /// </summary>
    private IScheduleDataImportProvider m_provider;

    /// <summary>
    /// Holt den Namen des Datenimports (normalerweise der Platform)
    /// </summary>
    public override string ImportName
    {
      get
      {
        // The resource text is the default name, and handlers may replace it through the args;
        // with no handler the default is returned unchanged.
        ScheduleDataImportInitializeImportNameEventArgs args = new ScheduleDataImportInitializeImportNameEventArgs(Resources.ScheduleDataImportController_ImportName);
        this.OnInitializeImportName(args);
        return args.ImportName;
      }
    }

    /// <summary>
    /// Startet den eigentlichen Datenimport.
    /// </summary>
    /// <param name="settings">Einstellungen des Datenimports</param>
    /// <returns>Protokoll des Imports</returns>
    public override string RunImport(IDataImportSettings settings)
    {
      // A fresh importer is resolved for each run, so its provider and warning buffer do not carry
      // over between imports, provided the container does not return a shared instance.
      var importer = Jalbeno.Core.InversionOfControl.Dependency.Resolve<ScheduleDataImporter>();
      // The importer is given this controller as well as the settings; Configure chooses the
      // provider from the settings' provider id, not from m_provider.
      importer.Import(this, settings);
      return importer.Log;
    }

    /// <summary>
    /// Erzeugt neue Einstellungen für den Datenimport.
    /// </summary>
    /// <returns>
    /// Einstellungen des Datenimports
    /// </returns>
    public override IDataImportSettings CreateNewSettings()
    {
      // The provider id is stored next to the provider settings so that the importer and the job
      // can find the same provider again later.
      return new ScheduleDataImportSettings()
      {
        FileEncoding = FileEncoding.Default,
        ScheduleDataImportProviderSettings = this.m_provider.GetNewSettings(),
        ScheduleDataImportProviderId = this.m_provider.Id
      };
    }

    /// <summary>
    /// Holt den Typ der Einstellungen für den Datenimport.
    /// </summary>
    /// <returns>
    /// Typ der Einstellungen des Datenimports
    /// </returns>
    public override Type GetSettingsType()
    {
      return typeof(ScheduleDataImportSettings);
    }

    /// <summary>
    /// Sets the provider.
    /// </summary>
    /// <param name="scheduleDataImportProvider">The idp provider.</param>
    public void SetProvider(IScheduleDataImportProvider scheduleDataImportProvider)
    {
      this.m_provider = scheduleDataImportProvider;
    }
  }
}
