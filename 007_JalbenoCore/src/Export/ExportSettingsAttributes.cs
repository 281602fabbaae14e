/*
 * Attributes a provider class uses to declare, by type name, its settings type and the pages that
 * edit it. ConfigurableExportManagerBase reads them when a provider is registered.
 */
using System;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Several pages may be declared, and the manager sorts them by OrderIndex.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ExportSettingsPageAttribute : Attribute
    {
        public ExportSettingsPageAttribute(string pageType, int orderIndex)
        {
            PageType = pageType;
            OrderIndex = orderIndex;
        }

        public string PageType { get; private set; }

        public int OrderIndex { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExportSettingsTypeAttribute : Attribute
    {
        public ExportSettingsTypeAttribute(string settingsType)
        {
            SettingsType = settingsType;
        }

        public string SettingsType { get; private set; }
    }
}
