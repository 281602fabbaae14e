/*
 * Declares the import contracts. A controller runs an import or opens a GUI from an
 * IDataImportSettings object, and stores auto-saved, named and file-based settings. An
 * IDataImporter takes a controller plus settings, and its text output is read back through Log.
 * The mapped-field variants add FieldMapping lists and typed IImportField<T> members that write,
 * read and test values on a data object. Import managers register IImportProvider instances and
 * look up providers and IImportInfo by a name string. Settings carry the source kind (file system,
 * HTTP or REST), credentials, encoding and the action taken on the file after import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core.Import
{
    #region IDataImportController

    public interface IDataImportController
    {
        string ImportName { get; }

        string RunImport(IDataImportSettings settings);

        bool SupportsGUIImport { get; }

        void OpenGUIImport(IDataImportSettings settings);

        IDataImportSettings CreateNewSettings();

        Type GetSettingsType();

        void SaveAutoSettings(IDataImportSettings settings);

        /// <summary>
        /// Marked CanBeNull, so callers must handle a null result before using the loaded settings.
        /// </summary>
        [CanBeNull]
        IDataImportSettings LoadAutoSettings();

        /// <summary>
        /// Pairs with the name-keyed members below: GetSettingNames, GetSetting, AddOrSetSetting
        /// and DeleteSetting all address stored settings by a string name.
        /// </summary>
        bool SupportsMultiSettings { get; }

        List<string> GetSettingNames();

        IDataImportSettings GetSetting(string name);

        void AddOrSetSetting(string name, IDataImportSettings setting);

        void DeleteSetting(string name);

        /// <summary>
        /// Returns a type name as a string rather than a Type, so the settings control is resolved
        /// by name. The result may be null.
        /// </summary>
        [CanBeNull]
        string GetSettingsControlTypeName();

        /// <summary>
        /// May return null, so a failed or empty load has to be checked by the caller.
        /// </summary>
        [CanBeNull]
        IDataImportSettings LoadSettingsFromFile(string fileName);

        void SaveSettingsToFile(IDataImportSettings settings, string fileName);

        bool CanImport();

        /// <summary>
        /// May return null rather than an empty array.
        /// </summary>
        [CanBeNull]
        FileEncoding[] GetSupportedFileEncodings();

        /// <summary>
        /// Marked as not requiring localization and may be null.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired(false)]
        string GetHelpTopic();
    }
    #endregion

    #region  IMappedFieldDataImportController
    public interface IMappedFieldDataImportController : IDataImportController
    {
        IEnumerable<IImportField> GetAvailableFields();

        [CanBeNull]
        string GetAdditionSettingsControlTypeName();
    }
    /// <summary>
    /// The typed variant hides the base GetAvailableFields with new. Callers holding this interface
    /// get IImportField&lt;TData&gt; items, while callers holding IMappedFieldDataImportController
    /// still get plain IImportField items.
    /// </summary>
    public interface IMappedFieldDataImportController<TData> : IMappedFieldDataImportController
    {
        new IEnumerable<IImportField<TData>> GetAvailableFields();
    }
    #endregion

    #region IDataImportSettingsControl
    /// <summary>
    /// Receives its controller through Initialize, and exchanges values with an IDataImportSettings
    /// object through UpdateControls and UpdateSettings.
    /// </summary>
    public interface IDataImportSettingsControl
    {
        void UpdateControls(IDataImportSettings settings);

        void UpdateSettings(IDataImportSettings settings);

        void Initialize(IDataImportController controller);
    }
    #endregion

    /// <summary>
    /// LocalizedEnumConverter is attached through TypeConverter, so tools that use component-model
    /// conversion turn these values into strings through it.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum ImportSource
    {
        FileSystem,

        Http,

        Rest
    }

    #region IDataImportSettings
    /// <summary>
    /// One settings shape serves both the directory source and the remote sources. ImportSource
    /// selects between FileSystem, Http and Rest, next to the fields for each.
    /// </summary>
    public interface IDataImportSettings
    {
        string SourceDirectory { get; set; }

        FileAction AfterImportAction { get; set; }

        string MoveFileTargetFolder { get; set; }

        ValidationResult Validate();

        FileEncoding FileEncoding { get; set; }

        ImportSource ImportSource { get; set; }

        string SourceFileUrl { get; set; }

        string UserName { get; set; }

        string Password { get; set; }

        string Folders { get; set; }

        string QueryParameter { get; set; }
        string DownloadTargetFolder { get; set; }

        /// <summary>
        /// Exists as a method alongside the DownloadTargetFolder property, so it can return a
        /// folder other than the raw property value.
        /// </summary>
        string GetDownloadTargetFolder();
    }

    #region IMappedFieldDataImportSettings
    /// <summary>
    /// Adds only the list of FieldMapping entries to the base settings.
    /// </summary>
    public interface IMappedFieldDataImportSettings : IDataImportSettings
    {
        List<FieldMapping> Mappings { get; set; }
    }

    #endregion

    #endregion

    #region IDataImporter
    public interface IDataImporter
    {
        /// <summary>
        /// Has no return value. Output text is exposed through the Log property instead.
        /// </summary>
        void Import(IDataImportController importController, IDataImportSettings settings);

        string Log { get; }
    }
    #endregion

    #region IImportField
    public interface IImportField
    {
        string ImportFieldId { get; }

        string DisplayName { get; }
    }

    public interface IImportField<T> : IImportField
    {
        /// <summary>
        /// Receives the value as a string together with a caller-supplied dictionary and
        /// StringBuilder. Converting the value and logging both happen inside the field.
        /// </summary>
        void SetValue(T data, string value, IDictionary<string, object> dataCache, StringBuilder logBuilder);

        /// <summary>
        /// May return null. IsCurrentlyEmpty is a separate check and is not defined in terms of
        /// this method.
        /// </summary>
        [CanBeNull]
        string GetCurrentValue(T data);

        bool IsCurrentlyEmpty(T data);

        ObsoleteResult IsObsolete { get; }
    }

    #region IIdentityField
    public interface IIdentityField : IImportField
    {
        string FieldId { get; }
    }

    /// <summary>
    /// Extends only the non-generic IImportField and not IImportField&lt;T&gt;, so an identity
    /// field offers Matches but no SetValue or GetCurrentValue.
    /// </summary>
    public interface IIdentityField<T> : IIdentityField, IImportField
    {
        bool Matches(T data, string value);
    }
    #endregion
    #endregion

    #region IImportManager
    public interface IImportProvider
    {
        /// <summary>
        /// Id and Name are both NotNull. Only Name and Description are marked as requiring
        /// localization.
        /// </summary>
        [NotNull]
        string Id { get; }

        [NotNull]
        [LocalizationRequired(true)]
        string Name { get; }

        [CanBeNull]
        [LocalizationRequired(true)]
        string Description { get; }        
    }

    /// <summary>
    /// Every member is settable. Settings types and settings page types are held as type-name
    /// strings.
    /// </summary>
    public interface IImportInfo
    {
        bool IsConfigurable { get; set; }

        bool HasSettingsPages { get; set; }

        string[] SettingsPagesTypeNames { get; set; }

        string SettingsTypeName { get; set; }

        string ProviderId { get; set; }
    }

    public interface IImportManager<TImportProvider, TImportInfo>
        where TImportProvider : IImportProvider
        where TImportInfo : IImportInfo
    {
        void RegisterProvider(TImportProvider provider);

        void UnregisterProvider(TImportProvider provider);

        TImportProvider[] GetRegisteredProviders();

        TImportProvider GetProvider(string providerName);

        TImportInfo GetImportInfo(string providerName);
    }
    #endregion

    #region ICreateImportProfileDialogController

    /// <summary>
    /// The owner-group list may be null, and IsOwnerGroupRequired states separately whether a group
    /// must be chosen.
    /// </summary>
    public interface ICreateImportProfileDialogController
    {
        IEnumerable<IImportProvider> GetAvailableProvider();

        [CanBeNull]
        [LocalizationRequired]
        string DialogCaption { get; }

        [CanBeNull]
        [LocalizationRequired]
        string CaptionText { get; }

        [CanBeNull]
        [LocalizationRequired]
        string DescriptionText { get; }

        bool IsOwnerGroupRequired { get; }

        [CanBeNull]
        IList<ts_DataOwnerGroup> GetAvailableOwnerGroups();
    }
    #endregion

    public enum ImportFileFormat
    {
        CSV,

        XML,

        JSON,

        XLS,

        XLSX
    }
}
