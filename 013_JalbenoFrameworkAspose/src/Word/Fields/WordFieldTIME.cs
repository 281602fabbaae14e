/*
 * Replaces a Word TIME field with the current time, formatted in the given culture. It uses the
 * field's \@ picture when present and the culture's short time pattern otherwise. The result is
 * written before the field start, then the field's nodes through EndNode are removed.
 */
using Aspose.Words;
using Aspose.Words.Fields;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Jalbeno.Framework.Aspose.Word.Fields
{
    using Document = global::Aspose.Words.Document;

    /// <summary>
    /// Classe per la rappresentazione di un campo di unione word TIME
    /// </summary>
    public class WordFieldTIME : WordField
    {
        private WordFieldTIME()
        {
        }

        public WordFieldTIME(FieldStart nodoInizio)
        {
            m_startNode = nodoInizio;
        }

        public void Unlink(CultureInfo culture)
        {
            var txtCampo = RunText();

            var rTime = new Regex(@"TIME\s*(\\@\s*""(?<picture>[^""]+)"")?(?<switches>(\\[lhs]\s*)+)*"
                , RegexOptions.IgnoreCase | RegexOptions.Multiline);

            var match = rTime.Match(txtCampo);
            // Text without the word TIME does not match and raises an exception.
            if (!match.Success)
                throw new System.InvalidOperationException("Espressione non riconosciuta:" + this.RunText());

            string dataFormattata;
            
            // formato ora secondo il picture del campo, altrimenti ora breve della cultura
            var picture = match.Groups["picture"];
            // "am/pm" in the picture becomes the .NET designator "tt". For example, "h:mm am/pm"
            // turns into "h:mm tt", which gives "3:05 PM" under en-US.
            if (picture.Success)
                dataFormattata = DateTime.Now.ToString(Regex.Replace(picture.Value, "am/pm", "tt", RegexOptions.IgnoreCase), culture);
            else
                dataFormattata = DateTime.Now.ToString("t", culture);

            DocumentBuilder builder = new DocumentBuilder((Document)StartNode.Document);
            builder.MoveTo(StartNode);
            builder.Write(dataFormattata);

            //elimina tutti i nodi del campo fino alla fine
            Node nodo = StartNode;

            // Each sibling is captured before removal, and the loop ends once EndNode itself is
            // removed.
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
