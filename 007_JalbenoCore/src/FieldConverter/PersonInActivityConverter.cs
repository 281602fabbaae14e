/*
 * Converts a person's participation in an activity into document fields. Four fields are defined:
 * the category, the start and end times, and the cast list. The "Activity." sub-converter resolves
 * the activity of the participation. The activity is always taken from the first entry of
 * CastedList, so the field and the sub-converter assume that list has at least one entry for a
 * non-null item.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

#endregion

namespace Jalbeno.Core.FieldConverter
{
    public class PersonInActivityConverter : ConverterBase<PersonInActivity>
    {
        #region Static Fields And Constants

        /// <summary>
        /// Field names are matched ignoring case; both date fields render as two-digit day, month
        /// and year, then hour and minute separated by a dot, for example "dd.MM.yy - HH.mm".
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
            {
                new DynamicStringConverterField<PersonInActivity> ( "category",
                                                                     set => set.Category ),
                new DynamicDateTimeConverterField<PersonInActivity> ( "start",
                                                                       "",
                                                                       set => set.Start,
                                                                       "dd.MM.yy - HH.mm" ),
                new DynamicDateTimeConverterField<PersonInActivity> ( "end",
                                                                       "",
                                                                       set => set.End,
                                                                       "dd.MM.yy - HH.mm" ),
                new DynamicCastConverterField<PersonInActivity> ( GetCastsFunc, GetActivity, "Cast", "" )
            }.ToDictionary ( a => a.Name, StringComparer.OrdinalIgnoreCase );

        /// <summary>
        /// The "Activity." prefix is matched ignoring case.
        /// </summary>
        private static readonly Dictionary<string, Func<PersonInActivity, IConverter>>
            SubConverterLookup
                = new Dictionary<string, Func<PersonInActivity, IConverter>>( StringComparer.OrdinalIgnoreCase )
                {
                    { "Activity.", GetActivityConverter }
                };

        #endregion

        #region Methods

        /// <summary>
        /// The first cast entry's Activity stands for the whole item; an empty CastedList makes the
        /// indexer throw.
        /// </summary>
        private static ts_DataActivity GetActivity ( PersonInActivity arg ) { return arg.CastedList [ 0 ].Activity; }

        private static IEnumerable<ts_DataCast> GetCastsFunc ( PersonInActivity arg1, IDictionary<string, object> arg2 )
        {
            return arg1.CastedList;
        }

        /// <summary>
        /// A null item yields a converter over a null activity; otherwise the same first-entry
        /// lookup as GetActivity is used.
        /// </summary>
        private static IConverter GetActivityConverter ( PersonInActivity arg )
        {
            if ( arg == null )
            {
                return new ActivityConverter ( (ts_DataActivity) null );
            }

            return new ActivityConverter ( arg.CastedList [ 0 ].Activity );
        }

        #endregion

        #region Override Members

        public PersonInActivityConverter ( [CanBeNull] PersonInActivity data ) : base ( data ) { }

        public PersonInActivityConverter ( [CanBeNull] IList<PersonInActivity> data ) : base ( data ) { }

        public PersonInActivityConverter ( [CanBeNull] IEnumerable<PersonInActivity> data ) : base ( data ) { }

        /// <summary>
        /// Field names of this converter start with this lowercase prefix, dot included.
        /// </summary>
        public override string FieldNamePrefix => "personactivity.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;


        public override Dictionary<string, Func<PersonInActivity, IConverter>> SubConverter => SubConverterLookup;

        #endregion
    }
}
