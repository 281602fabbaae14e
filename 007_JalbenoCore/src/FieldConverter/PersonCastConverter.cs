/*
 * Converts pairs of a person and that person's cast entries. The "person." sub-converter feeds the
 * pair's person to a ContactConverter, or a null person when the pair itself is null. The "cast"
 * child converter lists the current pair's cast entries ordered by Start. The type defines no
 * fields of its own, so every field name is resolved through these two routes.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;

#endregion

namespace Jalbeno.Core.FieldConverter
{
    public class PersonCastConverter : ConverterBase<Tuple<ts_DataPerson, IEnumerable<ts_DataCast>>>
    {
        #region Static Fields And Constants

        /// <summary>
        /// Keys in this table are matched with the default, case-sensitive string comparer.
        /// </summary>
        private static readonly Dictionary<string, Func<Tuple<ts_DataPerson, IEnumerable<ts_DataCast>>, IConverter>>
            m_subConverter
                = new Dictionary<string, Func<Tuple<ts_DataPerson, IEnumerable<ts_DataCast>>, IConverter>>
                {
                    { "person.",
                        cast =>
                            cast == null
                                ? new ContactConverter ( (ts_DataPerson) null )
                                : new ContactConverter ( cast.Item1 ) }
                };

        #endregion

        #region Override Members

        public PersonCastConverter ( IEnumerable<Tuple<ts_DataPerson, IEnumerable<ts_DataCast>>> data ) : base ( data ) { }


        public override string FieldNamePrefix => "PersonCast";

        public override IDictionary<string, Func<IConverter>> GetChildConverter ( )
        {
            // The lambda reads CurrentItem when invoked, sorting Item2 by Start each time; without
            // a current item it wraps a null cast.
            return new Dictionary<string, Func<IConverter>>( StringComparer.OrdinalIgnoreCase) { { "cast", ( ) => CurrentItem != null ? new CastConverter( CurrentItem.Item2.OrderBy(n => n.Start)) : new CastConverter((ts_DataCast)null) 

                                   } 

                                   };
        }

        public override Dictionary<string, IConverterField> Fields => null;

        public override Dictionary<string, Func<Tuple<ts_DataPerson, IEnumerable<ts_DataCast>>, IConverter>>
            SubConverter => m_subConverter;

        #endregion
    }
}
