/*
 * Evaluates a Word SUM or PRODUCT formula field and replaces it with its formatted result. Unlink
 * parses the field text, pulls the numeric arguments out of the parentheses, adds or multiplies
 * them, and applies the optional \# picture. It then writes the text just before the field start
 * and removes every node from StartNode through EndNode.
 */
using Aspose.Words;
using Aspose.Words.Fields;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Jalbeno.Framework.Aspose.Word.Fields
{
    using Document = global::Aspose.Words.Document;

    /// <summary>
    /// Classe per la rappresentazione di un campo di unione word SUMPRODUCT
    /// </summary>
    public class WordFieldSUMPRODUCT : WordField
    {
        /// <summary>
        /// Private, so every instance must be built from a field start node.
        /// </summary>
        private WordFieldSUMPRODUCT()
        {
        }

        public WordFieldSUMPRODUCT(FieldStart nodoInizio)
        {
            m_startNode = nodoInizio;

        }

        public void Unlink()
        {
            string CampoText;
            var arValori = new List<double>();

            CampoText = RunText();

            var regNormal = @"=\s*SUM\s*\(\s*(?<groupexp>[^\)]+)\s*\)(\s\\#\s""(?<groupformat>[#\.,0-9]+)"")?"; //contiene il campo Sum
             var regInverse = @"=\s*PRODUCT\s*\(\s*(?<groupexp>[^\)]+)\s*\)(\s\\#\s""(?<groupformat>[#\.,0-9]+)"")?"; //contiene il campo Product

            var reNormal = new Regex(regNormal,
                RegexOptions.IgnoreCase | RegexOptions.Multiline);
            var reInverse = new Regex(regInverse,
                RegexOptions.IgnoreCase | RegexOptions.Multiline);


            if (!(reNormal.IsMatch(CampoText) || reInverse.IsMatch(CampoText)))
                throw new System.InvalidOperationException("Espressione non riconosciuta:" + this.RunText());

            // PRODUCT mode is chosen only when the SUM pattern fails, so text that matches both
            // patterns is treated as SUM.
            bool boolInverse = !reNormal.IsMatch(CampoText);
            Match m;
            string espressione;
            string format;

            if (!boolInverse)
            {
                m = reNormal.Match(CampoText);
                espressione = m.Groups["groupexp"].Value;
                format = m.Groups["groupformat"].Value;
            }
            else
            {
                m = reInverse.Match(CampoText);
                espressione = m.Groups["groupexp"].Value;
                format = m.Groups["groupformat"].Value;
            }

            //il separatore di lista della cultura divide gli argomenti, la virgola decimale resta nel numero
            var regPartiEsp = @"(?<value>[\d" + Regex.Escape(",.".Replace(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator, "")) + "]+)";
            // The character class holds digits, comma and dot, minus the culture's list separator.
            // With ";" (it-IT), "1,5;2" yields "1,5" and "2". With "," (en-US), "1.5,2" yields
            // "1.5" and "2".
            var reParti = new Regex(regPartiEsp);
            foreach (Match x in reParti.Matches(espressione))
            {
                double valore;

                var tempstr = x.Groups["value"].Value;
                if (tempstr.StartsWith("\""))
                    tempstr = tempstr.Remove(0,1);
                if (tempstr.EndsWith("\""))
                    tempstr = tempstr.Remove(tempstr.Length-1, 1);
                // The parse uses the current culture. A token that fails, such as "1.2.3", counts
                // as 0, which turns a whole PRODUCT into 0.
                if (double.TryParse(tempstr, out valore))
                    arValori.Add(valore);
                else
                    arValori.Add(0);
            }

            //somma i valori per i campi SUM, li moltiplica per i campi PRODUCT
            double Totale = boolInverse ? 1 : 0;
            // With no arguments, SUM stays at 0 and PRODUCT stays at 1.
            foreach (double d in arValori)
            {
                if (boolInverse)
                    Totale *= d;
                else
                    Totale += d;
            }

            string strRisultatoFormattato;

            // The format comes from the \# picture. For example, "#,##0.00" turns 1234.5 into
            // "1,234.50" under en-US. An invalid picture falls back to the default ToString.
            if (!string.IsNullOrEmpty(format))
            {
                try
                {
                    strRisultatoFormattato = (Totale.ToString(format));
                }
                catch (FormatException)
                {
                    strRisultatoFormattato = Totale.ToString();
                }
            }
            else
                strRisultatoFormattato = Totale.ToString();

            // The builder writes the result before StartNode, so the text stays in place when the
            // field nodes are removed below.
            DocumentBuilder builder = new DocumentBuilder((Document)StartNode.Document);
            builder.MoveTo(StartNode);
            builder.Write(strRisultatoFormattato); 
            
            //elimina tutti i nodi del campo fino alla fine
            Node nodo = StartNode; 

            // NextSibling is read before Remove, because a removed node is detached. The loop
            // stops after EndNode, which assumes start and end share a parent.
            while (true)
            {
                var nSucc = nodo.NextSibling;

                nodo.Remove();

                if (nodo == EndNode)
                    break;

                nodo = nSucc;
            }
        }
    }
}
