/*
 * Exposes note resource objects under "NoteResourceObject.". ScoreType comes from Condition.
 * AutomaticCode and Barcode both come from evaluating the static CodeFormatString against the
 * object through a ResourceObjectConverter. The "NoteResource." prefix goes to a
 * NoteResourceConverter over the linked note resource. Because CodeFormatString is static, all
 * instances share it, and it must be set before these two fields give anything but empty text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class NoteResourceObjectConverter : ConverterBase<ts_DataNoteResourceObject>
    {
        /// <summary>
        /// ScoreType is empty when Condition is null. AutomaticCode has an empty description.
        /// Barcode reuses the same code generator, so the barcode encodes exactly the automatic
        /// code.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[] {
            new DynamicConverterField<ts_DataNoteResourceObject>("ScoreType", Resources.NoteResourceObjectConverter_ScoreType, (o, setting) => o.Condition != null ? o.Condition.ToString() : string.Empty),
            new DynamicConverterField<ts_DataNoteResourceObject>("AutomaticCode", string.Empty, GetAutomaticCode),
            new BarCodeImageConverterField<ts_DataResourceObject, ResourceObjectConverter>("Barcode", GetAutomaticCode)
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        [NotNull]
        private static readonly Dictionary<string, Func<ts_DataNoteResourceObject, IConverter>> SubConverterFunctions = new Dictionary<string, Func<ts_DataNoteResourceObject, IConverter>>(StringComparer.OrdinalIgnoreCase) {
            { "NoteResource.", GetNoteResourceConverter },
         };

        /// <summary>
        /// Shared by every instance. Null or empty turns off automatic codes and barcodes.
        /// </summary>
        public static string CodeFormatString { get; set; }


        /// <summary>
        /// Takes the base resource-object type, so the same method serves both the text field and
        /// the barcode field.
        /// </summary>
        private static string GetAutomaticCode(ts_DataResourceObject data, IConverterFieldSetting settings, IDictionary<string, object> parameters)
        {
            // Without a format string there is nothing to evaluate, so an empty code is returned.
            if(string.IsNullOrEmpty(CodeFormatString))
                return string.Empty;
            var converter = new ResourceObjectConverter(data);
            // Positions the new converter on the single object passed in before the format string
            // is evaluated against it.
            converter.MoveNext();
            return converter.EvaluateString(CodeFormatString);
        }

        /// <summary>
        /// A null object gives a NoteResourceConverter over null. An object without a note resource
        /// gives an EmptyConverter. Otherwise the linked note resource is wrapped.
        /// </summary>
        private static IConverter GetNoteResourceConverter(ts_DataNoteResourceObject noteResourceObject)
        {
            if (noteResourceObject == null)
                return new NoteResourceConverter((ts_DataNoteResource) null);
            var noteResource = noteResourceObject.NoteResource;
            if (noteResource == null)
                return new EmptyConverter();
            return new NoteResourceConverter(noteResource);
        }

        public NoteResourceObjectConverter([CanBeNull] ts_DataNoteResourceObject data)
            : base(data)
        {
        }

        public NoteResourceObjectConverter([CanBeNull] IList<ts_DataNoteResourceObject> data)
            : base(data)
        {
        }

        public NoteResourceObjectConverter([CanBeNull] IEnumerable<ts_DataNoteResourceObject> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix
        {
            get { return "NoteResourceObject."; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return FieldsLookup; }
        }

        public override Dictionary<string, Func<ts_DataNoteResourceObject, IConverter>> SubConverter
        {
            get { return SubConverterFunctions; }
        }
    }
}
