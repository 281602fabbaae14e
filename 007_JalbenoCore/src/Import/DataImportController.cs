using System;
using System.Collections.Generic;
using System.Text;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Import
{
    /// <summary>Represents a central class which is responsible for handling data imports.</summary>
    public abstract class DataImportController : IDataImportController
    {
        #region Implementation of IDataImportController

        #region Import
        /// <summary>Gets the name of the import method.</summary>
        public abstract string ImportName { get; }

        /// <summary>Runs the data import with the given settings.</summary>
        /// <param name="settings">The import settings.</param>
        /// <returns>A log which describes the data import.</returns>
        public abstract string RunImport(IDataImportSettings settings);
        #endregion

        #region Settings
        /// <summary>Creates an empty settings object.</summary>
        /// <returns>The settings object.</returns>
        public abstract IDataImportSettings CreateNewSettings();

        /// <summary>Gets the type of the import import settings object.</summary>
        public abstract Type GetSettingsType();

        /* NOTE: LoadSettingsFromFile is implemented in this class and not abstract */

        /// <summary>Saves the settings to a file.</summary>
        /// <param name="settings">The settings object.</param>
        /// <param name="fileName">The file name to save the settings to.</param>
        public void SaveSettingsToFile(IDataImportSettings settings, string fileName)
        {
            // serialize the settings object
            string settingsData = Framework.Tools.ts_Serialization.SerializeToXmlString(GetSettingsType(), settings, Encoding.UTF8);
            // write to file
            System.IO.File.WriteAllText(fileName, settingsData, Encoding.UTF8);
        }

        /// <summary>Saves the auto settings object.</summary>
        /// <param name="settings">The settings object.</param>
        public abstract void SaveAutoSettings(IDataImportSettings settings);

        /// <summary>Loads the auto settings object.</summary>
        [CanBeNull]
        public abstract IDataImportSettings LoadAutoSettings();

        /// <summary>
        /// Gets the settings control type name.
        /// </summary>
        /// <returns>
        /// The settings control type name.
        /// </returns>
        [CanBeNull]
        public virtual string GetSettingsControlTypeName()
        {
            

            // Null means the controller has no settings control of its own.
            return null;
        }

        /// <summary>Loads the settings from a file.</summary>
        /// <param name="fileName">The file name to load the settings from.</param>
        /// <returns>The settings object of null if the file could not be loaded.</returns>
        [CanBeNull]
        public IDataImportSettings LoadSettingsFromFile(string fileName)
        {
            // Returns null when the file cannot be loaded, as the documentation above states.
            return ImportUtilities.LoadSettingsFromFile(this, fileName);
        }


        /// <summary>Returns a list of all settings names which currently exist.</summary>
        /// <returns>A list containing all settings names.</returns>
        public abstract List<string> GetSettingNames();

        /// <summary>Gets the settings with the given name.</summary>
        /// <param name="name">The name of the settings.</param>
        /// <returns>The settings object or null if not found.</returns>
        public abstract IDataImportSettings GetSetting(string name);

        /// <summary>Adds or overwrites the settings with the given name.</summary>
        /// <param name="name">The name to add or overwrite.</param>
        /// <param name="setting">The settings.</param>
        public abstract void AddOrSetSetting(string name, IDataImportSettings setting);

        /// <summary>Deletes the setting with the given name.</summary>
        /// <param name="name">The name of the setting to delete.</param>
        public abstract void DeleteSetting(string name);

        /// <summary>Gets a value indicating if multiple settings are supported.</summary>
        public abstract bool SupportsMultiSettings { get; }

        /// <summary>
        /// Gets the supported file encodings. If null, the default encoding selection is used.
        /// </summary>
        /// <returns>
        /// The supported file encodings.
        /// </returns>
        [CanBeNull]
        public virtual FileEncoding[] GetSupportedFileEncodings()
        {
            // A non-empty array here overrides the configured encoding in
            // DataImporter.GetFileEncoding, which falls back to its first element.
            return null; // null means default selection
        }

        /// <summary>
        /// Gets the help documentation page
        /// </summary>
        /// <returns>
        /// The uri for the help documentation page or null if no help is supplied
        /// </returns>
        [CanBeNull, LocalizationRequired(false)]
        public virtual string GetHelpTopic()
        {
            // Null means no help page is offered.
            return null;
        }
        #endregion
        #region UI

        #region CanImport
        /// <summary>Checks if the data import can be run. Should be overriden if not possible always.</summary>
        /// <returns><c>True</c> if the import can be run; else <c>false</c>.</returns>
        public abstract bool CanImport();

        #endregion

        #region GUIImport

        /// <summary>Gets a value indicating if the graphical user interface support is available. Always <c>false</c>.</summary>
        public bool SupportsGUIImport => false;

        /// <summary>Gets the command for opening the GUI.</summary>
        public string OpenDialogViewCommand { get; } = null;

        /// <summary>Opens the graphical user interface for import.</summary>
        /// <param name="settings">The import settings.</param>
        public void OpenGUIImport(IDataImportSettings settings)
        {
            // no ui
        }

        #endregion

        #endregion
        #endregion
    }
}
