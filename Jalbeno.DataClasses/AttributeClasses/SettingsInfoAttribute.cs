using System;

namespace Jalbeno.DataClasses.AttributeClasses
{
    /// <summary>
    /// Where a settings class is stored (the section and key of its row in Settings), or the view that edits it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class SettingsInfoAttribute : Attribute
    {
        public SettingsInfoAttribute(string section = null, string key = null, string settingsViewType = null, string viewName = null)
        {
            Section = section;
            Key = key;
            SettingsViewType = settingsViewType;
            ViewName = viewName;
        }

        public string Section { get; }
        public string Key { get; }
        public string SettingsViewType { get; }
        public string ViewName { get; }
    }
}
