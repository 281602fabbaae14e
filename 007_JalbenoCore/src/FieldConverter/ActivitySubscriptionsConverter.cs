/*
 * Wraps an activity paired with a subscription as converter data but defines no fields of its own.
 * The prefix is empty, and Fields returns a new, empty dictionary on every access, so no field
 * name resolves through this converter.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class ActivitySubscriptionsConverter : ConverterBase<Tuple<ts_DataActivity,ts_DataSubscription>>
    {
        public ActivitySubscriptionsConverter(Tuple<ts_DataActivity, ts_DataSubscription> data) : base(data)
        {
        }

        static ActivitySubscriptionsConverter()
        {
        }

        #region IConverter Members

        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        /// <value>The name of the field.</value>
        public override string FieldNamePrefix => String.Empty;

        public override Dictionary<string, IConverterField> Fields => new Dictionary<string, IConverterField>();
        #endregion
    }
}
