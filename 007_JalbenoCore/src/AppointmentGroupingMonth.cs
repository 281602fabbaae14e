/*
 * Groups appointments by the year and month in which they start, and orders them by start within
 * each group. It also builds a converter for one group from that group's key and its appointments.
 * The YearMonth that GetGroupKey returns is the object that GetConverter expects back as its first
 * argument.
 */
#region

using System.Runtime.CompilerServices;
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
    public class AppointmentGroupingMonth : IAppointmentGrouping
    {
        public string AppointmentGroupingId => "AppintmentGroupingMonth";
        public string AppointmentGroupingName => Resources.AppointmentGroupingMonth_AppointmentGroupingName;

        /// <summary>
        /// The key is taken from Start alone, so an appointment belongs to the month in which it
        /// starts, whatever its other fields hold.
        /// </summary>
        public object GetGroupKey(IAppointment appointment)
        {
            return appointment.Start.GetYearMonth();
        }

        public IConverter GetConverter(object obj, IEnumerable<IAppointment> appointments)
        {
            // Any other key type, or a null appointment list, gives an EmptyConverter instead of
            // throwing.
            if ((obj is YearMonth) && (appointments != null))
            {
                var yearMonth = (YearMonth) obj;

                // Names with the "period." prefix go to a PeriodConverter built on the month's
                // Zeitraum.
                var dict = new Dictionary<string, Func<Tuple<Zeitraum, IEnumerable<IAppointment>>, IConverter>>
                               {
                                   {
                                       "period.",
                                       a => new PeriodConverter(a.Item1)
                                       }
                               };

                // "Count" turns the number of appointments in the group into a string, counting
                // the sequence each time the field is evaluated.
                var list = new List<IConverterField>
                               {
                                   new DynamicConverterField<Tuple<Zeitraum, IEnumerable<IAppointment>>>(
                                       "Count", (a, b) => a.Item2.Count().ToString())
                               };

                var converter = new DynamicConverter<Tuple<Zeitraum, IEnumerable<IAppointment>>>(
                    new Tuple<Zeitraum, IEnumerable<IAppointment>>(yearMonth.GetZeitraum(), appointments),
                    string.Empty,
                    dict,
                    list);

                return converter;
            }
            return new EmptyConverter();
        }

        /// <summary>
        /// Appointments in a group are ordered by their start value.
        /// </summary>
        public IComparable GetOrderKey(IAppointment appointment)
        {
            return appointment.Start;
        }
    }
}
