using System.Globalization;
using System.Resources;

namespace Jalbeno.DataClasses.Properties
{
    /// <summary>The layer's localized strings (public: attributes of other parts name them).</summary>
    public class Resources
    {
        private static ResourceManager s_resourceManager;

        public static ResourceManager ResourceManager => s_resourceManager ??= new ResourceManager("Jalbeno.DataClasses.Properties.Resources", typeof(Resources).Assembly);

        public static CultureInfo Culture { get; set; }

        /// <summary>Looks up a localized string similar to Gruppenposition.</summary>
        public static string BasicCastsByRoleGroupPosition_GroupPosition => ResourceManager.GetString("BasicCastsByRoleGroupPosition_GroupPosition", Culture);

        /// <summary>Looks up a localized string similar to Rolle.</summary>
        public static string BasicCastsByRoleGroupPosition_Role => ResourceManager.GetString("BasicCastsByRoleGroupPosition_Role", Culture);

        /// <summary>Looks up a localized string similar to Saison.</summary>
        public static string BasicCastsByRoleGroupPosition_Season => ResourceManager.GetString("BasicCastsByRoleGroupPosition_Season", Culture);

        /// <summary>Looks up a localized string similar to TourInventoryConverter_GetInstrumentsGroupedByContractConverter.</summary>
        public static string TourInventoryConverter_GetInstrumentsGroupedByContractConverter => ResourceManager.GetString("TourInventoryConverter_GetInstrumentsGroupedByContractConverter", Culture);

        /// <summary>Looks up a localized string similar to Aufgaben.</summary>
        public static string ts_DataRole_Task => ResourceManager.GetString("ts_DataRole_Task", Culture);

        /// <summary>Looks up a localized string similar to Termine.</summary>
        public static string ts_DataRole_Appointment => ResourceManager.GetString("ts_DataRole_Appointment", Culture);

        /// <summary>Looks up a localized string similar to Rollenverträge.</summary>
        public static string ts_DataRole_RoleContracts => ResourceManager.GetString("ts_DataRole_RoleContracts", Culture);

        /// <summary>Looks up a localized string similar to Alle Spielstätten.</summary>
        public static string TreeViewHelper_GetAllStageCaption => ResourceManager.GetString("TreeViewHelper_GetAllStageCaption", Culture);
    }
}
