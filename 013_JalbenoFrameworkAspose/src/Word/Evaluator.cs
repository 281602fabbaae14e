/*
 * Resolves a Word document's DOCPROPERTY, formula, TIME, IF and INCLUDETEXT fields into content,
 * repeating passes until no handled field remains. Each pass reparses the document into a list of
 * WordField objects, drops the ones not handled and sorts the rest. It then unlinks fields of one
 * kind in a fixed priority order. INCLUDETEXT documents receive the same property values and are
 * evaluated recursively through CalcolaDescrizione before being spliced into the parent.
 * CalcolaDescrizione is the entry point and loads the Aspose licenses before anything else.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using Aspose.Words;
using Aspose.Words.Fields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Word.Fields;

namespace Jalbeno.Framework.Aspose.Word
{
    using Document = global::Aspose.Words.Document;

    public static class Evaluator
    {
        /// <summary>
        /// Walks every node in document order and builds one WordField per FieldStart, pairing each
        /// FieldEnd with the most recent field that has no end yet, which matches nested fields.
        /// The counter i rises on each start and falls on each matched end, so it gives each field
        /// its nesting level: in { IF { DOCPROPERTY x } }, IF gets 0 and DOCPROPERTY gets 1, and
        /// the first end closes DOCPROPERTY.
        /// </summary>
        public static FieldsList ParseWordFields(Document doc,string sourcefile)
        {
            int i = -1;
            var objFields = new FieldsList();

            foreach (Node objNode in doc.SelectNodes("//*")) {
                switch (objNode.NodeType) {
                    case NodeType.FieldStart:
                        i++;
                        objFields.AddField(WordField.GetField((FieldStart)objNode, i,sourcefile));
                        break;
                    case NodeType.FieldEnd:

                        int Index = -1;
                        Index = objFields.Count - 1;
                        // Scanning backwards finds the innermost field that is still open; an end
                        // with no open field is ignored.
                        while (Index >= 0)
                        {
                            if (objFields[Index].EndNode == null)
                            {
                                objFields[Index].EndNode = (FieldEnd)objNode;
                                i--;
                                break;
                                
                            }

                            Index--;
                        }
                        break;
                }
            }
            return objFields;
        }

        /// <summary>
        /// Removes fields whose IsHandled is false, iterating from the end so RemoveAt does not
        /// shift indexes still to be visited. It copies each DOCPROPERTY field's current IsOperand
        /// into WasOperand and sorts what remains with WordFieldsOrdering.
        /// </summary>
        private static FieldsList FilterUnhandledFields(FieldsList fields)
        {
            for (int x = fields.Count - 1; x >= 0; x--) 
            {
                WordField wf = fields[x];
                if (!wf.IsHandled) 
                {
                    fields.RemoveAt(x);
                } 
                else if (((FieldChar) wf.StartNode).FieldType == FieldType.FieldDocProperty) 
                {
                    ((WordFieldDOCPROPERTY) wf).WasOperand = ((WordFieldDOCPROPERTY) wf).IsOperand;
                }
            }
            fields.Sort(new WordFieldsOrdering());
            return fields;
        }

        /// <summary>
        /// Evaluates the document in place and saves it to output when output is not null;
        /// docSource names the template in error messages and is passed to each parsed field.
        /// Returns true whenever it returns; failures surface as exceptions.
        /// </summary>
        public static bool CalcolaDescrizione(System.Collections.Generic.IDictionary<string, string> properties, Document doc, FileInfo output, FileInfo docSource,EnumLanguage language)
        {
            // to avoid license issues from multiple calls of Load License/Load Metered License
            AsposeTools.LoadLicense();
            return Evalua(properties,doc, output, docSource, language);
        }

        private static bool Evalua(System.Collections.Generic.IDictionary<string, string> properties, Document doc, FileInfo output, FileInfo docSource,EnumLanguage Lingua)
        {
            bool evalued = false;
            int loop = 0;
            FieldsList fields = null;
            bool skipnext = false;
            // Each pass ends the loop unless one of the first three stages unlinked a field; the
            // cap of 200 passes stops a document whose fields keep reappearing.
            while (!evalued & loop < 200) {
                loop++;
                try {
                    // Reparsed on each pass because the previous pass's unlinks changed the
                    // document's nodes.
                    fields = ParseWordFields(doc, docSource.FullName);
                } catch (Exception ex) {
                    throw new InvalidOperationException(string.Format("{0}: Parsing failed", docSource.Name), ex);
                }

                fields = FilterUnhandledFields(fields);
                // Stages run in a fixed order: DOCPROPERTY, formula, TIME, then IF together with
                // INCLUDETEXT. When any of the first three unlinks a field, the remaining stages
                // are skipped and the document is reparsed.
                if (fields.Count > 0) {
                    skipnext = false;
                    foreach (var wf in fields)
                    {
                        if (wf.FieldType == FieldType.FieldDocProperty && wf.Unlinkable)
                        {
                            ((WordFieldDOCPROPERTY)wf).Unlink();
                            skipnext = true;
                        }
                    }
                    if (!skipnext)
                    {
                        foreach (var wf in fields)
                        {
                            // Formula fields are handled as SUMPRODUCT fields here.
                            if (wf.FieldType == FieldType.FieldFormula && wf.Unlinkable)
                            {
                                ((WordFieldSUMPRODUCT)wf).Unlink();
                                skipnext = true;
                            }
                        }


                        if (!skipnext)
                        {
                            foreach (var wf in fields)
                            {
                                if (wf.FieldType == FieldType.FieldTime && wf.Unlinkable)
                                {
                                    // The language picks the culture used to format the time; any
                                    // language not listed falls back to en-US.
                                    switch (Lingua)
                                    {
                                        case (EnumLanguage.French):

                                            ((WordFieldTIME)wf).Unlink(new System.Globalization.CultureInfo("fr-fr"));

                                            break;
                                        case (EnumLanguage.English):

                                            ((WordFieldTIME)wf).Unlink(new System.Globalization.CultureInfo("en-US"));

                                            break;
                                        case (EnumLanguage.Italian):


                                            ((WordFieldTIME)wf).Unlink(new System.Globalization.CultureInfo("it-it"));

                                            break;
                                        case (EnumLanguage.Portoghese):

                                            ((WordFieldTIME)wf).Unlink(new System.Globalization.CultureInfo("pt-pt"));

                                            break;
                                        case (EnumLanguage.Spanish):

                                            ((WordFieldTIME)wf).Unlink(new System.Globalization.CultureInfo("es-es"));

                                            break;
                                        case (EnumLanguage.German):


                                            ((WordFieldTIME)wf).Unlink(new System.Globalization.CultureInfo("de-de"));

                                            break;
                                        default:
                                            ((WordFieldTIME)wf).Unlink(new System.Globalization.CultureInfo("en-US"));
                                            break;
                                    }


                                    skipnext = true;
                                }
                            }

                            if (!skipnext)
                            {
                                foreach (var wf in fields)
                                {
                                    // IF and INCLUDETEXT run in the same pass without reparsing,
                                    // and evalued is set after them, so a pass that reaches this
                                    // stage is the last one.
                                    if (((FieldChar)wf.StartNode).FieldType == FieldType.FieldIf && wf.Unlinkable)
                                    {
                                        try
                                        {
                                            ((WordFieldIF)wf).Unlink();
                                        }
                                        catch (Exception ex)
                                        {
                                            throw new InvalidOperationException(string.Format("{0} : cannot evaluate IF", docSource.Name), ex);
                                        }

                                    }
                                }


                                foreach (var wf in fields)
                                {
                                    // Every INCLUDETEXT field is processed here, whatever its
                                    // Unlinkable value.
                                    if (((FieldChar)wf.StartNode).FieldType == FieldType.FieldIncludeText)
                                    {
                                        Document docSotto = null;
                                        //inline icludetext

                                        ((WordFieldINCLUDETEXT)wf).Unlink();


                                        //case include

                                        //Create subdocument
                                        docSotto = ((WordFieldINCLUDETEXT)wf).Documento;
                                        // The subdocument gets the same custom document properties
                                        // as the parent, then is evaluated recursively into a
                                        // temporary file and read back from it.
                                        SetDocumentProperties(docSotto, properties);
                                        var includeFile = new FileInfo(Path.GetTempFileName());

                                        if (!CalcolaDescrizione(properties, docSotto, includeFile, docSource, Lingua))
                                        {
                                            throw new InvalidOperationException(" cannot parse:" + wf.RunText());
                                        }
                                        //sotto deve essere riletto
                                        docSotto = new Document(includeFile.FullName);

                                        //recuperar il paragrafo dove è il Field include
                                        //trovo il punto di inserimento dopo lìinclude field

                                        Paragraph Start = null;
                                        // The included content goes in after the paragraph holding
                                        // the field start; MergeFormat chooses between the
                                        // parent's styles and the source's own formatting.
                                        Start = ((FieldStart)wf.StartNode).ParentParagraph;

                                        if (((WordFieldINCLUDETEXT)wf).MergeFormat)
                                        {
                                            CombineDocuments(doc, Start, docSotto, ImportFormatMode.UseDestinationStyles);
                                        }
                                        else
                                        {
                                            CombineDocuments(doc, Start, docSotto, ImportFormatMode.KeepSourceFormatting);

                                        }

                                        //cancella l'include
                                        Node n = null;
                                        n = wf.StartNode;
                                        // Deletes sibling nodes from the field start through its
                                        // end, taking the next sibling before each removal because
                                        // a removed node no longer leads to it.
                                        while (true)
                                        {
                                            // Keep the reference to the next sibling node in case the current node is deleted.
                                            Node nextSibling = n.NextSibling;
                                            n.Remove();
                                            
                                            // We have deleted as far as the range end, quit the loop.
                                            if (n == wf.EndNode)
                                                break;

                                            n = nextSibling;
                                        }

                                    }

                                }
                                evalued = true;
                            }

                        }
                    }
                }
                else {
                    evalued = true;
                }
            }
            // Reaching the cap means fields kept appearing; the dump lists each remaining field to
            // show which ones.
            if (loop == 200) {
                throw new InvalidOperationException("Evaluator took too many loops to parse document. There's a bug!" + DumpWF(fields));
            }
            if (output != null) {
                doc.Save(output.FullName);
            }
            return true;
        }



        /// <summary>
        /// Builds one text line per field with its node type, field text, paragraph text, end text
        /// and Unlinkable flag. If a field throws while being described, its line keeps whatever
        /// part was already appended and the dump goes on.
        /// </summary>
        private static string DumpWF(IList<WordField> ListaWf)
        {
            string R = null;
            R = "Dump campi:" + Environment.NewLine;
            foreach (WordField wf in ListaWf) {
                try {
                    R = R + Enum.GetName(typeof(NodeType), wf.StartNode.NodeType) + ": " + wf.StartNode.Range.Text + " - ";
                    R = R + wf.StartNode.ParentParagraph.GetText() + " - ";
                    R += wf.EndNode.Range.Text;
                    R = R + ", valutabile:" + wf.Unlinkable.ToString();
                }
                catch { }
                R += Environment.NewLine;
            }
            return R;
        }


        /// <summary>
        /// Imports every body node of every source section after PosizioneTarget, placing each one
        /// after the node inserted before it, so the source order is kept. The returned paragraph
        /// is found by shifting the target's index by the growth in paragraph count: with the
        /// target at index 3 and the count going from 5 to 8, Posto is 6. An index out of range
        /// gives the section's last paragraph.
        /// </summary>
        private static Paragraph CombineDocuments(Document Target, Paragraph PosizioneTarget, Document Source, ImportFormatMode ModalitàStili)
        {
            //torna il paragrafo in cui ci sarà il punto di innesto
            DocumentBuilder B = null;
            int Count1 = 0;
            int Count2 = 0;
            int Posto = 0;
            B = new DocumentBuilder(Target);
            B.MoveTo(PosizioneTarget);
            Count1 = B.CurrentSection.Body.Paragraphs.Count;
            Node Dest = PosizioneTarget;
            foreach (Section sect in Source.Sections) {
                foreach (Node srcNode in sect.Body) {
                    Node Imported = Target.ImportNode(srcNode, true, ModalitàStili);
                    Dest.ParentNode.InsertAfter(Imported, Dest);
                    Dest = Imported;
                }
            }
            Count2 = B.CurrentSection.Body.Paragraphs.Count;
            Posto = B.CurrentSection.Body.Paragraphs.IndexOf(PosizioneTarget) + (Count2 - Count1);
            if (Posto < 0 | Posto > B.CurrentSection.Body.Paragraphs.Count - 1) {
                return B.CurrentSection.Body.Paragraphs[B.CurrentSection.Body.Paragraphs.Count - 1];
            }
            return B.CurrentSection.Body.Paragraphs[Posto];
        }

        /// <summary>
        /// Adds each pair as a custom document property or overwrites an existing one. A null or
        /// empty value is stored as a single space, and a null dictionary changes nothing.
        /// </summary>
        public static void SetDocumentProperties(Document doc, System.Collections.Generic.IDictionary<string, string> properties)
        {
            if (properties != null)
            {
                foreach( var propName in properties.Keys )
                {
                    var propVal = properties[ propName ];
                    if ( string.IsNullOrEmpty( propVal ) ) propVal = " ";
                    if ( doc.CustomDocumentProperties[ propName ] == null )
                        doc.CustomDocumentProperties.Add( propName, propVal );
                    else
                        doc.CustomDocumentProperties[ propName ].Value = propVal;
                }
            }                       
        }
    }
}
