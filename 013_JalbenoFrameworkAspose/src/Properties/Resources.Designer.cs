namespace Jalbeno.Framework.Aspose.Properties {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalbeno.Framework.Aspose.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata per il numero di pagina nel piè di pagina Excel.
        /// </summary>
        internal static string ExcelTools_PageNoFooter {
            get {
                return ResourceManager.GetString("ExcelTools_PageNoFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sum.
        /// </summary>
        internal static string ExcelTools_Sum {
            get {
                return ResourceManager.GetString("ExcelTools_Sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &lt;"Versione: " &amp; E1&gt;.
        /// </summary>
        internal static string ExcelTools_VersionFooter {
            get {
                return ResourceManager.GetString("ExcelTools_VersionFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata simile a (immagine Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap InvalidImageData_400x400_de {
            get {
                object obj = ResourceManager.GetObject("InvalidImageData_400x400_de", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata simile a (immagine Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap InvalidImageData_400x400_en {
            get {
                object obj = ResourceManager.GetObject("InvalidImageData_400x400_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a TooMuchEntriesException.
        /// </summary>
        internal static string RendererFactory_CheckAndAddColor_ToMuchColorsError {
            get {
                return ResourceManager.GetString("RendererFactory_CheckAndAddColor_ToMuchColorsError", resourceCulture);
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a PDF.
        /// </summary>
        internal static string TsDocumentToAsposeCellsPdfExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToAsposeCellsPdfExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a XPS.
        /// </summary>
        internal static string TsDocumentToAsposeCellsXpsExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToAsposeCellsXpsExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a PDF.
        /// </summary>
        internal static string TsDocumentToAsposeWordsPdfExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToAsposeWordsPdfExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a XPS.
        /// </summary>
        internal static string TsDocumentToAsposeWordsXpsExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToAsposeWordsXpsExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Documento Microsoft Word 97-2003.
        /// </summary>
        internal static string TsDocumentToDocExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToDocExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Documento Microsoft Word xml.
        /// </summary>
        internal static string TsDocumentToDocmExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToDocmExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Documento Microsoft Word xml.
        /// </summary>
        internal static string TsDocumentToDocxExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToDocxExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modello Microsoft Word.
        /// </summary>
        internal static string TsDocumentToDotExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToDotExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modello Microsoft Word xml.
        /// </summary>
        internal static string TsDocumentToDotmExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToDotmExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modello Microsoft Word xml.
        /// </summary>
        internal static string TsDocumentToDotxExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToDotxExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Documento Foglio di calcolo OpenDocument.
        /// </summary>
        internal static string TsDocumentToOpenDocumentSpreadsheetExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToOpenDocumentSpreadsheetExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Documento OpenOffice.org.
        /// </summary>
        internal static string TsDocumentToOpenDocumentTextExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToOpenDocumentTextExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Formato RTF.
        /// </summary>
        internal static string TsDocumentToRtfExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToRtfExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a PNG.
        /// </summary>
        internal static string TsDocumentToWordPngExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToWordPngExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Microsoft Excel 97-2003.
        /// </summary>
        internal static string TsDocumentToXlsExporter_FormatDescription {
            get {
                return ResourceManager.GetString("TsDocumentToXlsExporter_FormatDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Documento Microsoft Excel xml con macro.
        /// </summary>
        internal static string TsDocumentToXlsmExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToXlsmExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Documento Microsoft Excel xml.
        /// </summary>
        internal static string TsDocumentToXlsxExporter_FormatDescription {
            get {
                return ResourceManager.GetString("TsDocumentToXlsxExporter_FormatDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a Foglio di calcolo Microsoft Excel.
        /// </summary>
        internal static string TsDocumentToXltExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToXltExporter_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a Excel xml.
        /// </summary>
        internal static string TsDocumentToXltmExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToXltmExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modello Excel xml.
        /// </summary>
        internal static string TsDocumentToXltxExporter_Description {
            get {
                return ResourceManager.GetString("TsDocumentToXltxExporter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a (*7*)&lt;" di " &amp; &lt;Document.Footer.Sections(1).PageNumbers.NumberOfPages); .
        /// </summary>
        internal static string WordTools_Of {
            get {
                return ResourceManager.GetString("WordTools_Of", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata per il numero di pagina nei documenti Word.
        /// </summary>
        internal static string WordTools_Page {
            get {
                return ResourceManager.GetString("WordTools_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &lt;"Versione: " &amp; BuiltInDocumentProperties.Item(DocumentPropertyName)&gt;.
        /// </summary>
        internal static string WordTools_Version {
            get {
                return ResourceManager.GetString("WordTools_Version", resourceCulture);
            }
        }
    }
}
