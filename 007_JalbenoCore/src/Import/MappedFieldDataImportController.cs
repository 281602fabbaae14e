/*
 * Abstract base for import controllers that map file columns to fields of T. Subclasses provide
 * the fields, the import run, named and auto settings storage, and the permission check. The base
 * adds the non-generic field list and UTF-8 XML settings files, using the type from
 * GetSettingsType. It also sets defaults for the settings control type name, supported encodings,
 * additional control and help topic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Import
{
    public abstract class MappedFieldDataImportController<T> : IMappedFieldDataImportController<T>
    {
        public abstract string ImportName { get; }

        public abstract IEnumerable<IImportField<T>> GetAvailableFields();

        public abstract string RunImport(IDataImportSettings settings);

        public abstract bool SupportsGUIImport { get; }

        public abstract void OpenGUIImport(IDataImportSettings settings);

        public abstract IDataImportSettings CreateNewSettings();

        public abstract Type GetSettingsType();

        public abstract void SaveAutoSettings(IDataImportSettings settings);
        [CanBeNull]
        public abstract IDataImportSettings LoadAutoSettings();

        public abstract List<string> GetSettingNames();

        public abstract void AddOrSetSetting(string name, IDataImportSettings setting);

        public abstract IDataImportSettings GetSetting(string name);

        public abstract void DeleteSetting(string name);

        public abstract bool SupportsMultiSettings { get; }

        public abstract bool CanImport();

        /// <summary>
        /// The typed sequence is returned as-is to satisfy the non-generic interface, by covariance
        /// of IEnumerable.
        /// </summary>
        IEnumerable<IImportField> IMappedFieldDataImportController.GetAvailableFields()
        {
            return GetAvailableFields();
        }
        [CanBeNull]
        public virtual string GetAdditionSettingsControlTypeName()
        {
            return null;
        }

        [CanBeNull]
        public virtual string GetSettingsControlTypeName()
        {
            // This assembly-qualified type name is returned as a string; override it to name
            // another control, or return null.
            return "Jalbeno.Core.Forms.Import.MappedFieldDataImportSettingsControl, TelveTix.Forms";
        }

        [CanBeNull]
        public IDataImportSettings LoadSettingsFromFile(string fileName)
        {
            // Works like ImportUtilities.LoadSettingsFromFile but uses this controller's own
            // settings type and encodings. A missing file or any failure gives null.
            if (!File.Exists(fileName))
                return null;

            try
            {
                string data = File.ReadAllText(fileName, Encoding.UTF8);
                var importSettings = (IDataImportSettings)ts_Serialization.DeserializeFromXmlString(GetSettingsType(), data);

                var supportedFileEncodings = GetSupportedFileEncodings();

                // For example, a file saved with an encoding outside the supported list is loaded
                // with the list's first entry.
                if (supportedFileEncodings != null && !supportedFileEncodings.Contains(importSettings.FileEncoding))
                    importSettings.FileEncoding = supportedFileEncodings[0];

                return importSettings;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void SaveSettingsToFile(IDataImportSettings settings, string fileName)
        {
            // Serializing with GetSettingsType produces the shape that LoadSettingsFromFile reads
            // back. WriteAllText overwrites an existing file, and errors propagate to the caller,
            // unlike loading.
            string data = ts_Serialization.SerializeToXmlString(GetSettingsType(), settings, Encoding.UTF8);

            File.WriteAllText(fileName, data, Encoding.UTF8);
        }

        [CanBeNull]
        public virtual FileEncoding[] GetSupportedFileEncodings()
        {
            // Null means no restriction, so LoadSettingsFromFile keeps whatever encoding the file
            // names.
            return null;
        }

        [CanBeNull]
        [LocalizationRequired(false)]
        public virtual string GetHelpTopic()
        {
            return null;
        }
    }
}
