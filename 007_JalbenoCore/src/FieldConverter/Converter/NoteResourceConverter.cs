/*
 * Exposes a note resource's Code field under "noteresource.". The same resource is also handed to
 * a ResourceConverter through the direct sub-converter list. Names beginning with "publisher." or
 * "Location." go to a contact or stage converter. Each factory receives the note resource itself.
 * When the linked object is missing, a factory returns an EmptyConverter instead of a converter
 * over null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class NoteResourceConverter : ConverterBase<ts_DataNoteResource>
    {
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[] {
            new DynamicConverterField<ts_DataNoteResource>("Code", (resource, setting) => resource.Code)
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Unlike the prefixed table, these factories have no name key; each is applied to the same
        /// note resource.
        /// </summary>
        private static readonly List<Func<ts_DataNoteResource, IConverter>> DirectSubConverters = new List<Func<ts_DataNoteResource, IConverter>> {
            GetResourceConverter,
        };

        /// <summary>
        /// Prefix keys are matched ignoring case.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataNoteResource, IConverter>> SubConverterLookup = new Dictionary<string, Func<ts_DataNoteResource, IConverter>>(StringComparer.OrdinalIgnoreCase) {
            {"publisher.",GetPublisherConverter},
            {"Location.",GetLocationConverter},
        };

        /// <summary>
        /// There are three cases. A null resource gives a StageConverter over null, a resource
        /// without a location gives an EmptyConverter, and otherwise a StageConverter wraps the
        /// location.
        /// </summary>
        private static IConverter GetLocationConverter([CanBeNull] ts_DataNoteResource noteResource)
        {
            if (noteResource == null)
                return new StageConverter((ts_DataLocation) null);
            if (noteResource.Location == null)
                return new EmptyConverter();
            return new StageConverter(noteResource.Location);
        }

        /// <summary>
        /// The resource's own publisher wins. If it is absent, the work version's publisher is
        /// used. If both are absent, the result is an EmptyConverter. For example, Publisher null
        /// with WorkVersion.Publisher set yields a ContactConverter over the work version's
        /// publisher.
        /// </summary>
        private static IConverter GetPublisherConverter([CanBeNull] ts_DataNoteResource noteResource)
        {
            if (noteResource == null)
                return new ContactConverter((ts_DataPerson) null);
            if (noteResource.Publisher == null)
            {
                if (noteResource.WorkVersion != null && noteResource.WorkVersion.Publisher != null)
                    return new ContactConverter(noteResource.WorkVersion.Publisher);
                return new EmptyConverter();
            }
            return new ContactConverter(noteResource.Publisher);
        }

        /// <summary>
        /// There is no null check; the resource, even null, goes straight to the ResourceConverter.
        /// </summary>
        private static IConverter GetResourceConverter(ts_DataNoteResource noteResource)
        {
            return new ResourceConverter(noteResource);
        }

        public NoteResourceConverter(ts_DataNoteResource data)
            : base(data)
        {
        }

        public NoteResourceConverter([CanBeNull] IList<ts_DataNoteResource> data)
            : base(data)
        {
        }

        public NoteResourceConverter([CanBeNull] IEnumerable<ts_DataNoteResource> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix
        {
            get { return "noteresource."; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return FieldsLookup; }
        }

        protected override List<Func<ts_DataNoteResource, IConverter>> DirectSubConverter
        {
            get { return DirectSubConverters; }
        }

        public override Dictionary<string, Func<ts_DataNoteResource, IConverter>> SubConverter
        {
            get { return SubConverterLookup; }
        }
    }
}
