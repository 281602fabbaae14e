/*
 * Groups appointments by the year and week in which they start, and orders them by start within
 * each group. It also builds a converter for one group from the group's YearWeek key and its
 * appointments. GetConverter works only with a key made by GetGroupKey.
 */
#region

using System.Linq;
using System.Collections.Generic;
using System;
using Jalbeno.Core.Properties;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

#endregion

namespace Jalbeno.Core
{
    public class AppointmentGroupingWeek : IAppointmentGrouping
    {
        public string AppointmentGroupingId => "AppointmentGroupingWeek";
        public string AppointmentGroupingName => Resources.AppointmentGroupingWeek_AppointmentGroupingName;

        public object GetGroupKey(IAppointment appointment)
        {
            // Only Start decides the week, so an appointment that runs into a later week stays in
            // the week in which it starts.
            return appointment.Start.GetYearWeek();
        }

        public IComparable GetOrderKey(IAppointment appointment)
        {
            return appointment.Start;
        }

        public IConverter GetConverter(object obj, IEnumerable<IAppointment> appointments)
        {
            // A key of another type, such as a YearMonth, or a null list falls back to an
            // EmptyConverter.
            if ((obj is YearWeek) && (appointments != null))
            {
                var yearWeek = (YearWeek) obj;

                // The "period." prefix hands names to a PeriodConverter over the week's Period.
                var dict = new Dictionary<string, Func<Tuple<Zeitraum, IEnumerable<IAppointment>>, IConverter>>
                               {
                                   {
                                       "period.",
                                       a => new PeriodConverter(a.Item1)
                                       }
                               };

                // "Count" counts the group's appointments again each time the field is evaluated.
                var list = new List<IConverterField>
                               {
                                   new DynamicConverterField<Tuple<Zeitraum, IEnumerable<IAppointment>>>(
                                       "Count", (a, b) => a.Item2.Count().ToString())
                               };

                var converter = new DynamicConverter<Tuple<Zeitraum, IEnumerable<IAppointment>>>(
                    new Tuple<Zeitraum, IEnumerable<IAppointment>>(yearWeek.Period, appointments),
                    string.Empty,
                    dict,
                    list);

                return converter;
            }
            return new EmptyConverter();
        }
    }
}
