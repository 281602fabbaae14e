/*
 * Exposes the fields of one activity status, or a list or sequence of them, under the prefix
 * "activityStatus.". A static table is built once. It maps each field name to a getter over the
 * status item. Every instance returns that same table through Fields, so no field setup happens
 * per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class ActivityStatusConverter : ConverterBase<ts_DataActivityStatus>
    {
        #region Fields

        /// <summary>
        /// This table is shared by all instances. Keys compare with OrdinalIgnoreCase, so
        /// "ForeColor" and "forecolor" find the same entry.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> s_converterFields;

        #endregion

        #region Constructor

        static ActivityStatusConverter()
        {
            // ToDictionary throws ArgumentException if two fields share a name under the
            // case-insensitive comparer, and that would fail the type initializer. The foreColor
            // getter turns a set ForeColor int into a Color through FromArgb, and yields null when
            // ForeColor holds no int.
            s_converterFields = new IConverterField[]
                                {
                                    new DynamicStringConverterField<ts_DataActivityStatus>("name", s => s.Name),
                                    new DynamicStringConverterField<ts_DataActivityStatus>("printName", s => s.PrintName),
                                    new DynamicEnumConverterField<ts_DataActivityStatus>("statusType",s=>s.Status,null),
                                    new DynamicColorConverterField<ts_DataActivityStatus>("foreColor", s => s.ForeColor is int argb ? System.Drawing.Color.FromArgb(argb) : null),
                                    new DynamicBoolConverterField<ts_DataActivityStatus>("isCancelStatus",s => s.IsCancelStatus),
                                    new DynamicBoolConverterField<ts_DataActivityStatus>("isSpecialStatus",s => s.IsSpecialStatus),
                                }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
        }

        public ActivityStatusConverter([CanBeNull] ts_DataActivityStatus data)
            : base(data)
        {
        }

        public ActivityStatusConverter(IList<ts_DataActivityStatus> data)
            : base(data)
        {
        }

        public ActivityStatusConverter(IEnumerable<ts_DataActivityStatus> data)
            : base(data)
        {
        }

        #endregion

        #region IConverter Members

        /// <summary>
        /// Gibt den Namensprefix der Felder dieses Converters zurück
        /// </summary>
        /// <value>The name of the field.</value>
        public override string FieldNamePrefix => "activityStatus.";

        public override Dictionary<string, IConverterField> Fields => s_converterFields;
        #endregion
    }
}
