/*
 * Holds WordField entries in the order they are added and links each nested field to its enclosing
 * one by depth. AddField expects fields in document order, because the parent is taken as the
 * closest earlier entry one level shallower. Find, ToString and TreeView then read the list to
 * look up a field, count fields per type, or print an indented dump.
 */
using System.Collections.Generic;
using static System.Environment;
using Aspose.Words.Fields;
using Jalbeno.Framework.Aspose.Word.Fields;
using Aspose.Words;

namespace Jalbeno.Framework.Aspose.Word
{
    public class FieldsList : List<WordField>
    {
        /// <summary>
        /// Scans the list and compares StartNode by reference; returns the first match, or null
        /// when no entry starts at that node.
        /// </summary>
        public WordField Find(Node startNode)
        {
            foreach (WordField wordField in this)
            {
                if (wordField.StartNode == startNode)
                {
                    return wordField;
                }
            }
            return null;
        }

        public void AddField(WordField field)
        {
            if(field.Depth==0)
            {
                //The field is at the base
                field.ParentField = null;
            }
            else
            {
                //This is a nested field, find its parent field and establish the relationship
                for (var i = Count-1; i >= 0; i--)
                {
                    // Walking backwards finds the nearest earlier field one level up: with depths
                    // 0, 1, 1 already added, a new depth-2 field gets the second depth-1 entry. If
                    // no entry matches, ParentField keeps whatever value it already had.
                    if (this[i].Depth == field.Depth-1)
                    {
                        field.ParentField = this[i];
                        break;
                    }
                }
            }
            this.Add(field);
        }
        public override string ToString()
        {
            Dictionary<FieldType, int> types = new Dictionary<FieldType, int>();
            // Starts as null, so an empty list yields null; each type's count is appended with no
            // separator between them.
            string resume = null;
            foreach (var field in this)
            {
                if (!types.ContainsKey(((FieldChar)field.StartNode).FieldType))
                {
                    types.Add(((FieldChar)field.StartNode).FieldType, 1);
                }
                else
                {
                    types[((FieldChar)field.StartNode).FieldType]+=1;
                }
            }
            foreach (var fieldType in types.Keys)
            {
                resume += $"Campi {fieldType} = {types[fieldType]} trovati.";
            }
            return resume;
        }

        /// <summary>
        /// Show a tree representation of the Field list in order to debug the extraction of the field list
        /// </summary>
        /// <returns></returns>
        public string TreeView()
        {
            var result = string.Empty;
            foreach (var wordField in this)
            {
                for (int i = 0; i <= wordField.Depth; i++)
                {
                    result += "        |";
                }

                result += wordField + NewLine;

            }

            return result;
        }

        /// <summary>
        /// Depth of the first entry, or -1 when the list is empty.
        /// </summary>
        public int Depth => this.Count > 0 ? base[0].Depth : -1;
    }
}
