using Aspose.Words;
using Aspose.Words.Fields;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Jalbeno.Framework.Aspose.Word.Fields
{
    /// <summary>
    /// Classe per la rappresentazione di un campo di unione Word IF.
    /// Attenzione le regressioni e gli unlink sono costruiti per i limiti dell'utilizzo che se ne fa in queste librerie:
    /// operandi solo DOCPROPERTY, clausola IF solo campi testo e INCLUDETEXT.
    /// Per poterlo rendere più utilizzabile vanno progettate meglio le regexp.
    /// </summary>
    public class WordFieldIF : WordField
    {
        /// <summary>
        /// These are set by TryParse and EvaluateIf. TruePart and FalsePart hold values only after
        /// EvaluateIf has run.
        /// </summary>
        Match mMatchedIf;//result of regexp match
        bool mMalformato;
        string mTruePart;
        string mFalsePart;

        private string TruePart
        {
            get
            {
                return mTruePart;
            }
        }

        private string FalsePart
        {
            get
            {
                return mFalsePart;
            }
        }

        private bool Illformed
        {
            get
            {
                return mMalformato;
            }
        }

        private Match MatchedIf
        {
            get
            {
                return mMatchedIf;
            }
        }

        /// <summary>
        /// Example: IF "A" = "A" "yes" "no" gives op1 "A", test =, op2 "A", vero "yes" and falso
        /// "no", quotes included. test takes any run of &lt;, &gt; and =, so =&gt; is captured here
        /// and rejected later. vero is either quoted text or a quoted INCLUDETEXT with its own
        /// quoted path. In RegExpIf2, vero is everything up to the first quote, and falso and altro
        /// always match empty.
        /// </summary>
        private static Regex RegExpIf = new System.Text.RegularExpressions.Regex(@"IF\s*(?<op1>(""[^""]*"")|([.\w\d,]+))?\s*(?<test>[><=]+)\s*(?<op2>(""[^""]*"")|([.\d\w,]+))\s+(?<vero>((""\s*INCLUDETEXT\s+""[^""]+""[^""]*""?)|(""\s*(?!includetext)[^""]*)""))\s*(?<falso>(""[^""]*"")|([^""]*))?",
            RegexOptions.IgnoreCase | RegexOptions.Multiline);

        //cattura le condizioni dei campo IF (per quando le condizioni non sono messe tra doppi apici)
        private static Regex RegExpIf2 = new System.Text.RegularExpressions.Regex(@"IF\s*(?<op1>(""[^""]*"")|([.\w\d,]+))?\s*(?<test>[><=]+)\s*(?<op2>(""[^""]*"")|([.\d\w,]+))\s+(?<vero>([^""]*))(?<falso>)(?<altro>)",
            RegexOptions.IgnoreCase | RegexOptions.Multiline);

        public WordFieldIF()
        {
        }
        /// <summary>
        /// Esegue il parsing del campo corrente verificandone i termini
        /// </summary>
        /// <returns>Restituisce true se il campo IF è normale, false se è malformato</returns>
        /// <remarks></remarks>
        private bool TryParse()
        {
            // EvaluateIf needs this to return true so that MatchedIf is set. The quoted form is
            // tried first. The fallback marks the field as ill-formed, which makes EvaluateIf put
            // quotes around the true part.
            string txtRunText = null;

            txtRunText = RunText();
            mMalformato = false;
            mMatchedIf = null;

            // se non riconosce la struttura tradizionale del campo verifica la struttura senza le parentesi,
            // altrimenti termina con false.
            if (!RegExpIf.IsMatch(txtRunText))
            {
                if (!RegExpIf2.IsMatch(txtRunText))
                    return false;

                mMatchedIf = RegExpIf2.Match(txtRunText);
                
                //per specificare che non c'erano le parentesi
                mMalformato = true;
            }
            else
                mMatchedIf = RegExpIf.Match(txtRunText);

            return true;
        }

        //in base all'istanza di regexp, restituisce true se la condizione è verificata
        private bool EvaluateIf()
        {
            string Op1 = null;
            string Op2 = null;
            string strTest = null;
            string ValTrue = null;
            string ValFalse = null;

            Op1 = MatchedIf.Groups["op1"].Value;
            Op2 = MatchedIf.Groups["op2"].Value;
            strTest = MatchedIf.Groups["test"].Value;
            ValTrue = MatchedIf.Groups["vero"].Value;

            if (Illformed)
                ValTrue = "\"" + ValTrue + "\"";

            ValFalse = MatchedIf.Groups["falso"].Value;

            // An unquoted false part is quoted when the true part is quoted, so both strip the
            // same way later: vero "yes" with falso no gives "no". An empty falso becomes two
            // quotes, length 2.
            if (!ValFalse.StartsWith("\"") & !ValFalse.EndsWith("\"") & ValTrue.StartsWith("\"") & ValTrue.EndsWith("\""))
                ValFalse = "\"" + ValFalse + "\"";

            //i valori true e false sono tenuti nelle proprietà
            mTruePart = ValTrue;
            mFalsePart = ValFalse;

            //rimuove i tutti gli apici
            if (Op1.StartsWith("\""))
                Op1 = Op1.Remove(0, 1);

            if (Op1.EndsWith("\""))
                Op1 = Op1.Remove(Op1.Length - 1, 1);

            if (Op2.StartsWith("\""))
                Op2 = Op2.Remove(0, 1);

            if (Op2.EndsWith("\""))
                Op2 = Op2.Remove(Op2.Length - 1, 1);

            //variabili per il confronto
            var x = false;
            var Num_Op1 = 0;
            var Num_Op2 = 0;
            double ff = 0;
            double Dbl_Op1 = 0;
            double Dbl_Op2 = 0;
            var boolDblOp1 = false;
            var boolDblOp2 = false;
            var boolFirstMaxIntValue = false;
            var boolSecondMaxIntValue = false;
            // Doubles are read with the Italian culture, so 1.234,5 is 1234.5. The int.TryParse
            // calls below use the current culture.
            var Ita = new CultureInfo("it-IT");

            //verifica se i valori degli operandi sono numerici.
            //raggiungendo int.MaxValue evita exc di overflow
            if (double.TryParse(Op1, System.Globalization.NumberStyles.Any, Ita, out ff))
            {
                Dbl_Op1 = ff;
                boolDblOp1 = true;
                // Values outside the int range are clamped and flagged. The integer branch then
                // compares them without calling int.TryParse, which would fail on them.
                if (ff > int.MaxValue)
                {
                    Num_Op1 = int.MaxValue;
                    boolFirstMaxIntValue = true;
                }
                if (ff < int.MinValue)
                {
                    Num_Op1 = int.MinValue;
                    boolFirstMaxIntValue = true;
                }
            }
            if (double.TryParse(Op2, System.Globalization.NumberStyles.Any, Ita, out ff))
            {
                Dbl_Op2 = ff;
                boolDblOp2 = true;
                if (ff > int.MaxValue)
                {
                    Num_Op2 = int.MaxValue;
                    boolSecondMaxIntValue = true;
                }
                if (ff < int.MinValue)
                {
                    Num_Op2 = int.MinValue;
                    boolSecondMaxIntValue = true;
                }
            }

            //se non sono impostati a int.MaxValue o int.MinValue controlla la conversione degli operandi in int
            //(altrimenti non eseguirebbe la conversione per gli operandi numerici (in formato stringa) che rientrano nello span dell'int32
            if ((boolFirstMaxIntValue || int.TryParse(Op1, out Num_Op1)) & (boolSecondMaxIntValue || int.TryParse(Op2, out Num_Op2)))
            {
                //operandi interi
                switch (strTest)
                {
                    // This branch is used only when both sides are integers or clamped. A value
                    // like 1,5 fails int parsing and goes to the other branch.
                    case ">":
                        x = Num_Op1 > Num_Op2;
                        break;
                    case "<":
                        x = Num_Op1 < Num_Op2;
                        break;
                    case "<=":
                        x = Num_Op1 <= Num_Op2;
                        break;
                    case ">=":
                        x = Num_Op1 >= Num_Op2;
                        break;
                    case "=":
                        x = Num_Op1 == Num_Op2;
                        break;
                    case "<>":
                        x = Num_Op1 != Num_Op2;
                        break;
                    default:
                        // Operators such as => or == reach this case and throw.
                        throw new System.InvalidOperationException("Foglio word scoretto, operatore di test sconosciuto:" + strTest);
                }
            }
            else
            {
                //operandi decimali o stringa
                var cmp = (boolDblOp1 & boolDblOp2) ? Dbl_Op1.CompareTo(Dbl_Op2) : string.Compare(Op1, Op2);
                // Doubles are compared when both sides parse as numbers. Otherwise string.Compare
                // with the current culture is used, so abc is less than abd.
                switch (strTest)
                {
                    case ">":
                        x = cmp > 0;
                        break;
                    case "<":
                        x = cmp < 0;
                        break;
                    case "<=":
                        x = cmp <= 0;
                        break;
                    case ">=":
                        x = cmp >= 0;
                        break;
                    case "=":
                        x = cmp == 0;
                        break;
                    case "<>":
                        x = cmp != 0;
                        break;
                    default:
                        throw new System.InvalidOperationException("Foglio word scoretto, operatore di test sconosciuto:" + strTest);
                }
            }
            return x;
        }

        public void Unlink()
        {
            string strOut = null;
            IDictionary<Run, string> nodes = null;


            // When the field code matches neither pattern, every node from the start through
            // EndNode is removed and nothing is output.
            if (!TryParse())
            {
                // non va a buon fine, elimina tutta la clausola
                Node nodo = StartNode;

                while (nodo != null)
                {
                    var nSucc = nodo.NextSibling;

                    nodo.Remove();

                    if (nodo == EndNode)
                        break;

                    nodo = nSucc;
                }

                return;
            }

            if (EvaluateIf())
            {
                //la condizione IF è verificata
                strOut = TruePart;
                nodes = TrueRuns();
            }
            else
            {
                //la condizione IF è falsa
                strOut = FalsePart;
                nodes = FalseRuns();
            }

            //caso campo include text
            var boolTieneIncludeTextNodes = strOut.ToUpper().Contains("INCLUDETEXT");
            // An INCLUDETEXT in the chosen part keeps the nested field's nodes. Otherwise the
            // chosen runs are rewritten and kept.
            var NodiDaTenere = new List<Node>();

            // An empty chosen part keeps no node, so the whole field disappears.
            if (!boolTieneIncludeTextNodes)
            {
                //caso campo semplice 
                if (strOut.Length > 0)
                {
                    //Trovo tutti i NODE che sono compresi tra il fieldstart e il separator
                    //da questi nodi quello considerato dalle RegExp se eliminato fa eliminare le virgolette
                    //per cui cambio tutte le stringhe di questi nodi con la parte vera ripulita delle virgolette
                    foreach (Run node in nodes.Keys) 
                    {
                        // Each run keeps only its slice of the chosen part, with a leading or
                        // trailing quote dropped from that slice. The slices ["ye] and [s"] become
                        // [ye] and [s].
                        string str = null;
                        str = nodes[node];
                        if (str.StartsWith("\""))
                            str = str.Substring(1);
                        if (str.EndsWith("\""))
                            str = str.Substring(0, str.Length - 1);

                        node.Text = str;

                        //mi segno il nodo in modo da non eliminarlo con cancella ifd field
                        NodiDaTenere.Add(node);                            
                    }
                }
            }
            else
            {
                //caso campo include text
                Node nodo = null;
                Node nessuno = null;

                var boolTrovatoSeparator = false;

                //Parte dal nodo START del campo
                nodo = StartNode;

                // Keeps the INCLUDETEXT start, everything after it and its FieldEnd. The walk
                // stops at the sibling before EndNode. A second INCLUDETEXT start before the first
                // one's end throws.
                for (; nodo != null; nodo = nessuno)
                {
                    //Prende il nodo successivo (prima di eliminare il nodo corrente)
                    nessuno = nodo.NextSibling;

                    //Esce se era l'ultimo del campo IF (non vanno toccati i campi successivi!)
                    if (nessuno == this.EndNode)
                        break;

                    //Se è la fine di un campo...
                    if (nessuno.NodeType == NodeType.FieldEnd)
                        //Se ho il field end è perchè ho il caso di if reso da includetext...
                        //Inserisco il nodo come "tenuto" e sono ok
                        if (boolTrovatoSeparator && ((FieldChar)nessuno).FieldType == FieldType.FieldIncludeText)
                        {
                            // The flag is cleared here, so the check just below does not add the
                            // same FieldEnd twice.
                            NodiDaTenere.Add(nessuno);
                            boolTrovatoSeparator = false;
                        }

                    //Se sto dentro la zona compresa tra separatore e end
                    if (boolTrovatoSeparator)
                        NodiDaTenere.Add(nessuno);

                    //Se il campo successivo è l'inizio di un campo "include text"
                    if (nessuno.NodeType == NodeType.FieldStart && ((FieldChar)nessuno).FieldType == FieldType.FieldIncludeText)
                    {
                        //Sono dentro il campo che restituisce true del campo IF
                        if (!boolTrovatoSeparator)
                        {
                            //segna questo nodo come "tenuto"
                            NodiDaTenere.Add(nessuno);
                            //indica di essere dopo il separator
                            boolTrovatoSeparator = true;
                        }
                        else
                        {
                            //Non può essere...
                            throw new System.InvalidOperationException("Includetext innestati!");
                        }
                    }
                }
            }

            // Every node from the start through EndNode is removed except the kept ones.
            DeleteIFField(NodiDaTenere);
        }

        private void DeleteIFField(IList<Node> NodiDaTenere)
        {
            Node nodo = null;

            //Parte dal nodo START della clausola di IF
            nodo = StartNode;

            while (true)
            {
                //legge il nodo successivo prima di rimuovere quello corrente
                var nSucc = nodo.NextSibling;

                //Rimuove il nodo corrente se non è uno di quelli da tenere
                if (!NodiDaTenere.Contains(nodo))
                    nodo.Remove();

                //Termina se era l'ultimo della clausola
                if (nodo == EndNode)
                    break;

                nodo = nSucc;
            }
        }

        private IDictionary<Run, string> TrueRuns()
        {
            return GetRuns("vero");
        }

        /// <summary>
        /// Collects the runs from the start up to the first separator or end, then maps the group's
        /// Index and Length onto them. This assumes the runs' texts, concatenated, form the same
        /// string the regex ran on. Example: with runs [IF x = 1 "ye] and [s" "no"], vero is "yes"
        /// at index 9, length 5. The first run yields ["ye] and the second [s"].
        /// </summary>
        private IDictionary<Run, string> GetRuns(string RegExpGroupName)
        {
            //Restituisce i puntatori ai nodi testo compresi tra la fine del campo IF e il separator (dell'if)
            var runList = new Dictionary<Run, string>();
            var overallRun = new Dictionary<Run, string>();
            Node nAttuale = StartNode;
            while (true)
            {
                var nSucc = nAttuale.NextSibling;
                if (nAttuale.NodeType == NodeType.FieldSeparator || nAttuale.NodeType == NodeType.FieldEnd)
                    // condizione di uscita
                    break;

                if (nAttuale.NodeType == NodeType.Run) 
                { 
                    //mi segna solo le run di testo all'interno del campo IF quello che mi da indicazioni
                    //sulla sostituzione STRINGA * TESTO campo * STRINGA carica le run contenenti le stringhe esterne
                    //con la post elaborazione di sotto elimino queste run dato che non voglio sostiuire le stringhe esterne al campo
                    //dal generatore ci si aspetta in ogni caso un campo if con parti statiche esterne al campo o della forma
                    //CAMPO if SENZA parti statiche esterne
                    runList.Add((Run)nAttuale, ((Run)nAttuale).Text);
                    overallRun.Add((Run)nAttuale, ((Run)nAttuale).Text);
                }

                nAttuale = nSucc;
            }

            //adesso mi prendo le run interne al campo
            runList.Clear();

            //prendo il  matching delle regexp che mi darà la posizione nella stella delle run di testo puro 
            //che corrispondono al match della parte vera/falsa della regexp di IF 
            var intPosStellaInizio = 0;  
            var intDaCercare = MatchedIf.Groups[RegExpGroupName].Value.Length;
            var intIndLocale = 0;
            var temptext = "";

            //carico nell'array solo le run che rientrano nel match delle regexp
            foreach (var element in overallRun.Keys)
            {                
                temptext = overallRun[element]; //prendo la stringa di testo contenuta nella run
                // A zero-length group yields an empty dictionary.
                if (intDaCercare == 0)
                    break; //se ho trovato tutti gli elementi riscontrati con la regexp esco

                if (intPosStellaInizio < MatchedIf.Groups[RegExpGroupName].Index)//se non sono ancora all'inizio dei caratteri del match
                {
                    // Runs that lie wholly before the match only move the offset. A run ending
                    // exactly where the match starts is added with an empty slice.
                    if (temptext.Length < MatchedIf.Groups[RegExpGroupName].Index - intPosStellaInizio)//se i caratteri della run non rientrano nel match di regexp ignoro la run
                    {
                        intPosStellaInizio += temptext.Length;
                        continue; 
                    }
                    else
                        intIndLocale = MatchedIf.Groups[RegExpGroupName].Index - intPosStellaInizio; //indice dei caratteri di run corrispondenti all'inizio del match
                }
                else
                    intIndLocale = 0;
                var intTrovato = 0;
                string strTrovata = null;
                strTrovata = element.Text.Substring(intIndLocale); 
                if (strTrovata.Length >= intDaCercare)
                    intTrovato = intDaCercare;
                else
                    intTrovato = strTrovata.Length;
                runList.Add(element, strTrovata.Substring(0, intTrovato));

                intDaCercare -= intTrovato;
                intPosStellaInizio += temptext.Length;
            }

            return runList;
        }

        private IDictionary<Run, string> FalseRuns()
        {
            return GetRuns("falso");
        }

        public WordFieldIF(FieldStart NodoInizio)
        {
            m_startNode = NodoInizio;
        }
    }
}
