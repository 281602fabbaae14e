/*
 * Exposes a person memo record to field-based conversion through one shared, case-insensitive
 * table that maps field names to lambdas reading the memo's text, note type name, creation and
 * change dates, and creator and modifier names. The base class is given a single memo, a list or a
 * sequence through the constructors, and it reaches the fields through Fields under the
 * "personnote." prefix.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Web;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// The generic argument binds both the base's stored data and every field lambda below to
    /// ts_DataPersonMemo.
    /// </summary>
    public class PersonNoteConverter : ConverterBase<ts_DataPersonMemo>
    {
        /// <summary>
        /// Built once and shared by all instances. ToDictionary throws if two names match when case
        /// is ignored, so a duplicate here breaks type initialization. Both dates use the "d"
        /// short-date pattern. Creator and modifier go through "?.", so a missing person gives
        /// null, but NoteType.Name is read directly.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fieldsLookup =
           new List<IConverterField>
            {
                new DynamicStringConverterField<ts_DataPersonMemo>("subject", Properties.Resources.PersonNoteConverter_PersonNoteConverter_subject_Description, s => s.Body),
                new DynamicStringConverterField<ts_DataPersonMemo>("body", Properties.Resources.PersonNoteConverter_PersonNoteConverter_body_Description, s => s.Summary),
                new DynamicStringConverterField<ts_DataPersonMemo>("notetypename", Properties.Resources.PersonNoteConverter_PersonNoteConverter_NoteTypeName_Description, n => n.NoteType.Name),
                new DynamicDateTimeConverterField<ts_DataPersonMemo>("changedate", Properties.Resources.PersonNoteConverter_PersonNoteConverter_ChangeDate_Description, n => n.LastModified, "d"),
                new DynamicDateTimeConverterField<ts_DataPersonMemo>("createdate", Properties.Resources.PersonNoteConverter_PersonNoteConverter_CreateDate_Description, n => n.CreateAt,"d"),
                new DynamicStringConverterField<ts_DataPersonMemo>("creatorname", Properties.Resources.PersonNoteConverter_PersonNoteConverter_creatorname_Description, n => n.PersonCreate?.Fullname),
				new DynamicStringConverterField<ts_DataPersonMemo>("lastmodifiedby", Properties.Resources.PersonNoteConverter_PersonNoteConverter_creatorname_Description, n => n.PersonModified?.Fullname),
            }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);




        public PersonNoteConverter([CanBeNull]ts_DataPersonMemo data) : base(data)
        {
        }

        /// <summary>
        /// For a List argument, overload resolution picks this IList overload over the IEnumerable
        /// one, because IList converts to IEnumerable.
        /// </summary>
        public PersonNoteConverter([CanBeNull]IList<ts_DataPersonMemo> data) : base(data)
        {
        }

        public PersonNoteConverter([CanBeNull]IEnumerable<ts_DataPersonMemo> data) : base(data)
        {
        }

        /// <summary>
        /// The trailing dot separates the prefix from a field name, as in "personnote.createdate".
        /// </summary>
        public override string FieldNamePrefix => "personnote.";

        #region Overrides of ConverterBase<ts_DataPersonMemo>

        /// <summary>
        /// Returns the static table itself, so a change made through this property is seen by every
        /// instance. It is marked CanBeNull, yet it is never null here.
        /// </summary>
        [CanBeNull]
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        #endregion
    }
}
