/*
 * Describes one work creator under the "workcreator." prefix. Job is exposed as an enum field and
 * Note as text. The "person." sub-converter passes the creator's Person to a ContactConverter, so
 * that person fields can be reached through the creator. Both tables are static and match names
 * ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class WorkCreatorConverter : ConverterBase<ts_DataWorkCreator>
    {
        private static readonly Dictionary<string, IConverterField> FieldsLookup =
                new IConverterField[] {
                        new DynamicEnumConverterField<ts_DataWorkCreator>("Job",
                                                                          Resources.WorkCreatorConverter_Job,
                                                                          creator => creator.Job) { },
                        new DynamicConverterField<ts_DataWorkCreator>("Note",
                                                                      Resources.WorkCreatorConverter_Note,
                                                                      (creator, setting) => creator.Note) { }
                }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        private static readonly Dictionary<string, Func<ts_DataWorkCreator, IConverter>> SubConverterLookup =
                new Dictionary<string, Func<ts_DataWorkCreator, IConverter>>(StringComparer.OrdinalIgnoreCase) {
                        { "person.", GetPersonConverter }
                };


        /// <summary>
        /// A null creator still yields a ContactConverter, built over a null person. A non-null
        /// creator's Person is passed on as is, even when it is null, with no EmptyConverter
        /// fallback.
        /// </summary>
        private static IConverter GetPersonConverter(ts_DataWorkCreator data)
        {
            if (data == null) {
                return new ContactConverter(default(ts_DataPerson));
            }

            return new ContactConverter(data.Person);
        }

        #region Overrides of ConverterBase<ts_DataWorkCreator>

        /// <summary>
        /// For list arguments, the IList overload is chosen over the IEnumerable one. Each overload
        /// passes its data straight to ConverterBase.
        /// </summary>
        public WorkCreatorConverter(ts_DataWorkCreator data) : base(data) { }

        public WorkCreatorConverter([CanBeNull] IList<ts_DataWorkCreator> data) : base(data) { }

        public WorkCreatorConverter(IEnumerable<ts_DataWorkCreator> data) : base(data) { }

        public override string FieldNamePrefix => "workcreator.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<ts_DataWorkCreator, IConverter>> SubConverter => SubConverterLookup;

        #endregion
    }
}
