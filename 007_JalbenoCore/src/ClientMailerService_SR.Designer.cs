namespace Jalbeno.Core
{
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert.
    // mithilfe eines Tools wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ClientMailerService_SR
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ClientMailerService_SR()
        {
        }

        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalbeno.Core.ClientMailerService_SR", typeof(ClientMailerService_SR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Setzt die aktuelle Threadcultur für alle Ressourcenzuordnungen außer Kraft, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die An den Chefdisponenten per EMail, z.B. zur Sicherung vor BTN ähnelt.
        /// </summary>
        internal static string ActivityConverter_CreateMainFunctions_AssignedMeasureTypes_Description
        {
            get
            {
                return ResourceManager.GetString("ActivityConverter_CreateMainFunctions_AssignedMeasureTypes_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgabe ähnelt.
        /// </summary>
        internal static string AddressesConverterFieldInnerSettings_Output_Category
        {
            get
            {
                return ResourceManager.GetString("AddressesConverterFieldInnerSettings_Output_Category", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die vertragliche Saison Proben und Aufführungen ähnelt.
        /// </summary>
        internal static string ContactConverter_ContractSeasons_Description
        {
            get
            {
                return ResourceManager.GetString("ContactConverter_ContractSeasons_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorname Name Kurzname ähnelt.
        /// </summary>
        internal static string ContactConverter_FirstNameShortWithNameDescription
        {
            get
            {
                return ResourceManager.GetString("ContactConverter_FirstNameShortWithNameDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        internal static string PersStatusList_Sort_DisplayName
        {
            get
            {
                return ResourceManager.GetString("PersStatusList_Sort_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim senden ähnelt.
        /// </summary>
        internal static string SendMailFailedMessage
        {
            get
            {
                return ResourceManager.GetString("SendMailFailedMessage", resourceCulture);
            }
        }
    }
}
