using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Aspose.Words;
using Aspose.Words.Fields;

namespace Jalbeno.Framework.Aspose.Word.Fields
{
    using Document = global::Aspose.Words.Document;

    /// <summary>
    /// Classe per la rappresentazione di un campo di unione word DOCPROPERTY
    /// </summary>
    public class WordFieldDOCPROPERTY : WordField
    {
        private bool m_mFlagLower;
        private bool m_mFlagUpper;
        private bool m_mFlagFirstCap;

        public bool WasOperand { get; set; }

        /// <summary>
        /// Applica il formato "lower" al risultato del campo?
        /// </summary>
        public bool Lower { get { return m_mFlagLower; } }
        /// <summary>
        /// Applica il formato "upper" al risultato del campo?
        /// </summary>
        public bool Upper { get { return m_mFlagUpper; } }
        /// <summary>
        /// Applica il formato "firstcap" al risultato del campo. Applicabile quando non è upper.
        /// </summary>
        public bool FirstCap { get { return m_mFlagFirstCap; } }

        /// <summary>
        /// Lower runs before Upper, so when both switches are set the text ends upper case.
        /// FirstCap touches only the first result run. With WasOperand set, non-numeric text gets
        /// an opening quote on the first run and a closing quote on the last, so the value still
        /// reads as a quoted string inside the enclosing IF. A single run gets both quotes.
        /// </summary>
        public void FormatRun(Run nodo, bool isFirst, bool isLast, bool isNumeric)
        {
            if (Lower)
                nodo.Text = nodo.Text.ToLower();

            if (Upper)
                nodo.Text = nodo.Text.ToUpper();

            if (FirstCap & isFirst & nodo.Text.Length >= 1)
                nodo.Text = nodo.Text.Substring(0,1).ToUpper() + nodo.Text.Substring(1);

            if (WasOperand && isFirst && !isNumeric)
                nodo.Text = "\"" + nodo.Text;

            if (WasOperand && isLast && !isNumeric)
                nodo.Text = nodo.Text + "\"";
        }

        public void Unlink()
        {
            var thisField = this;

            // Refreshes the paragraph's fields so the result holds the current property value
            // before the code is stripped. On ArgumentException the unlink goes on with the result
            // already in place.
            try
            {
                ((Inline)thisField.StartNode).ParentParagraph.Range.UpdateFields();
            }
            catch (System.ArgumentException)
            {
            }

            Node nodo = thisField.StartNode;
            var strResult = thisField.RunText();

            #region trova gli operatori di formatto del risultato
            // Matches switches such as \* Upper. All matches are concatenated, so \* Upper \*
            // FirstCap sets both flags.
            var regFlagFormat = @"(\\\*\s*[A-Z]+\s*)";
            var reFlagFormat = new Regex(regFlagFormat, RegexOptions.Multiline | RegexOptions.IgnoreCase);

            if (reFlagFormat.IsMatch(strResult))
            {
                string flags = null;
                foreach (Match m in reFlagFormat.Matches(strResult))
                    flags += m.Value;

                ParseFlags(flags);
            }
            #endregion

            // Estraggo i dati da usare (se ne ho bisogno)
            var docStart = (Document)StartNode.Document;

            // This is a substring test on the lowercased text, so any field whose text mentions
            // descrservizio is checked. A missing value or a single space removes the whole field,
            // result included.
            if(strResult.ToLower().Contains("descrservizio")) // questo if risolve un problemino con il campo descrservizio
                                                        // che proviene dal contratto. Se il campo a cui si fa riferimento non esiste per nome
                                                        // il campo docprop fa vedere la descr oggetto interna del contratto... lol
                if (docStart.CustomDocumentProperties["descrservizio"] == null || docStart.CustomDocumentProperties["descrservizio"].ToString() == " ")
                {
                    this.Remove();
                    return;
                }

            // The quoted name is read only to decide whether the value is numeric. An empty name
            // leaves IsNumeric false.
            var regOperand = @"DOCPROPERTY\s+""(?<nome>[^""]*)""";
            var reOperand = new Regex(regOperand, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            var IsNumeric = false;
            if (reOperand.IsMatch(strResult))
            {
                var strNome = reOperand.Match(strResult).Groups["nome"].Value;
                if (!(strNome == string.Empty))
                    if (!(docStart.CustomDocumentProperties[strNome] == null))
                    {
                        double a;

                        // The value is tried as en-us, then as it-it, so both 1,234.5 and 1.234,5
                        // count as numeric. Numeric values are never wrapped in quotes.
                        if(double.TryParse(docStart.CustomDocumentProperties[strNome].ToString(), System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("en-us"), out a)
                            || double.TryParse(docStart.CustomDocumentProperties[strNome].ToString(), System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("it-it"), out a))
                            IsNumeric = !double.IsNaN(a);
                    }
            }

            var deleted = false;
            var isFirst = false;

            // Nodes up to and including the separator are removed. Result runs after it are kept
            // and formatted, and the FieldEnd is removed and ends the loop. Start, separator and
            // end must be siblings.
            while (true)
            {
                // Prendo il nodo successivo prima di rimuoverlo!
                // perché dopo sarà nullificato
                var nodoCorrente = nodo.NextSibling;

                // Se sn all'esterno del campo rimuovo e continuo
                if (!deleted)
                    nodo.Remove();
                else
                    // sono all'interno del campo
                    if (nodo.NodeType == NodeType.Run)
                    {
                        var isLast = (nodoCorrente.NodeType == NodeType.FieldEnd);
                        thisField.FormatRun((Run)nodo, isFirst, isLast, IsNumeric);
                        isFirst = false;       
                    }

                // se ho rimosso fino alla fine del campo esco
                if (nodo.NodeType == NodeType.FieldSeparator)
                {
                    // The separator was already removed earlier in this pass, because the removal
                    // test comes first.
                    deleted = true;
                    isFirst = true;
                }

                if (nodo.NodeType == NodeType.FieldEnd)
                {
                    nodo.Remove();
                    break;
                }

                nodo = nodoCorrente;
            }
        }

        /// <summary>
        /// Decodifica gli operatori di formattazione del risultato usato nelle istruzioni DOCPROPERTY, MERGEFIELD e DOCVARIABLE
        /// </summary>
        /// <param name="strFlags"></param>
        void ParseFlags(string strFlags)
        {
            // Each flag is a substring test on all switches together, so Upper and Lower may both
            // be true.
            m_mFlagUpper = strFlags.ToLower().Contains("upper");
            m_mFlagLower = strFlags.ToLower().Contains("lower");
            m_mFlagFirstCap = strFlags.ToLower().Contains("firstcap");
        }

        /// <summary>
        /// Determina se DOCPROPERTY è o meno un operando di un campo IF:
        /// questo determina il metodo di semplificazione del campo.
        /// </summary>
        public bool IsOperand
        {
            // Returns false when there is no parent field or this is not a DOCPROPERTY. Otherwise
            // it counts the quotes in the run text between the parent start and this field and
            // returns true when the count is even. For IF "a" = , the two quotes give true.
            get
            {
                // verifico che il campo corrente sia un DOCPROPERTY contenuto in un altro campo
                if (ParentField == null || ((FieldStart)StartNode).FieldType != FieldType.FieldDocProperty)
                    return false;

                // prendo l'inizio del campo corrente (docproperty)
                Node nodo = StartNode;
                var txtRightSide = string.Empty;

                // salgo sui fratelli fino ad arrivare all'inizio del campo genitore (cioè cerco lo start del genitore tra i fratelli partendo dall'inizio del campo corrente)
                while (true)
                {
                    if (ParentField.StartNode == nodo)
                        break;

                    // This is tested after the parent-start comparison, so running off the start
                    // of the sibling list throws instead of looping.
                    if (nodo == null)
                        throw new System.InvalidOperationException("Parsing fallito (parente/figlio)");

                    var nodoSucessivo = nodo.PreviousSibling;

                    if (nodo.NodeType == NodeType.Run)
                    {
                        // The text is prepended because the walk goes backwards, which keeps it in
                        // document order.
                        txtRightSide = ((Run)nodo).GetText() + txtRightSide;
                    }

                    nodo = nodoSucessivo;
                }

                // conto le virgolette
                var intVirgolette = 0;
                foreach (var dummy in from C in txtRightSide where C == '"' select new { })
                    intVirgolette += 1;

                // se ho cifra pari allora DOCPROPERTY non era un operando
                return ((intVirgolette % 2) == 0);
            }
        }

        /// <summary>
        /// Restituisce il valore della proprietà per il campo DOCPROPERTY
        /// </summary>
        /// <returns></returns>
        public string GetDocProperty()
        {
            // Unlike Unlink, this pattern needs a non-empty name. No match gives an empty string.
            if (!Unlinkable)
                return string.Empty;

            var txtCampo = RunText();
            var rRegExpDocProp = new Regex(@"DOCPROPERTY\s+""(?<docprop>[^""]+)""", RegexOptions.IgnoreCase | RegexOptions.Multiline);

            if (rRegExpDocProp.IsMatch(txtCampo))
                return rRegExpDocProp.Match(txtCampo).Groups["docprop"].Value;

            return string.Empty;
        }

        /// <summary>
        /// Rimuove tutti i nodi compresi tra l'inizio e la fine di questo campo
        /// Non elimina l'output di questo campo ed eventuali nodi inizio/fine di campi annidati.
        /// </summary>
        /// <remarks>Questo consente di eliminare un campo DOCPROPERTY che presenta istruzioni non riconosciute (es. \script)
        /// per questo motivo il Range.Delete non può essere utilizzato</remarks>
        public void Remove()
        {
            // Removes every node from the start up to the first FieldEnd met among the siblings,
            // both included, whichever field that end belongs to.
            Node nodo = StartNode;

            while (true)
            {
                // The next sibling is read before Remove, because Remove detaches the node from
                // its siblings.
                var nodoSucc = nodo.NextSibling;

                nodo.Remove();

                if (nodo.NodeType == NodeType.FieldEnd)
                    break;

                nodo = nodoSucc;
            }
        }

        public WordFieldDOCPROPERTY(FieldStart nodoInizio)
        {
            m_startNode = nodoInizio;
        }
    }
}
