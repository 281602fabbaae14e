using Aspose.Words;
using Aspose.Words.Fields;
using System.IO;
using System.Text.RegularExpressions;

namespace Jalbeno.Framework.Aspose.Word.Fields
{
    using Document = global::Aspose.Words.Document;

    /// <summary>
    /// Classe per la rappresentazione di un campo di unione word INCLUDETEXT
    /// </summary>
    public class WordFieldINCLUDETEXT : WordField
    {
        private bool mFlagMergeFormat;

        private Document mDocumento;

        //cattura il path del file e le opzioni del campo include text
        private Regex mRegExp = new Regex(@"\s*INCLUDETEXT\s+""(?<file>[^""]*)""\s*(\\\*\s*(?<altro>\w+))?", RegexOptions.IgnoreCase);

        public WordFieldINCLUDETEXT(FieldStart NodoInizio)
        {
            m_startNode = NodoInizio;
        }

        /// <summary>
        /// Il documento inserito tramite include text deve essere formattato in modo da coincidere
        /// con il documento che contiene il campo includetext?
        /// </summary>
        public bool MergeFormat
        {
            get
            {
                return mFlagMergeFormat;
            }
        }

        public Document Documento
        {
            get
            {
                return mDocumento;
            }
        }

        /// <summary>
        /// Throws on unrecognized text. Only the first \* switch word is read. The path is tried as
        /// given, then relative to SourceFile's folder. If both are missing, the exception names
        /// the path as written. The file is loaded into Documento, and the field's nodes are not
        /// touched here.
        /// </summary>
        public void Unlink()
        {
            var thisField = this;
            var  strCampo = thisField.RunText();

            if (!mRegExp.IsMatch(strCampo))
                throw new System.InvalidOperationException("Campo INCLUDETEXT NON RICONOSCIUTO" + strCampo);

            var a = mRegExp.Match(strCampo);

            var fileSelezionato = a.Groups["file"].Value;

            //Prende il file dal path completo
            if (!File.Exists(fileSelezionato))
            {
                //lo provo con relativo
                fileSelezionato = Path.Combine(new FileInfo(SourceFile).DirectoryName, a.Groups["file"].Value);
                if (!File.Exists(fileSelezionato))
                    throw new FileNotFoundException("File DOC non trovato", a.Groups["file"].Value);
            }

            // Decodifico le proprietà del campo (opzioni)
            ParseFlags(a.Groups["altro"].Value);

            //### OPERAZIONE DI CONVERSIONE ###
            // Creo il nuovo documento da includere caricandolo direttamente dal file
            mDocumento = new Document(fileSelezionato);
        }

        private void ParseFlags(string strFlags)
        {
            // When there is no switch the string is empty and MergeFormat stays false.
            mFlagMergeFormat = strFlags.ToLower().Contains("mergeformat");
        }
    }
}
