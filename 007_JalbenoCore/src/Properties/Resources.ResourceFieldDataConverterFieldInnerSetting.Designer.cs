namespace Jalbeno.Core.Properties {
    public partial class Resources {

        public static string ResourceFieldDataConverterFieldInnerSetting_ProductionFieldIds_DisplayName {
            get {
                return ResourceManager.GetString("ResourceFieldDataConverterFieldInnerSetting_ProductionFieldIds_DisplayName", resourceCulture);
            }
        }
    }
}
