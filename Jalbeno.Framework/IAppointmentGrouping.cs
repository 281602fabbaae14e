using System;
using System.Collections.Generic;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework
{
    /// <summary>
    /// A way to group appointments (by week, by month, ...) for lists and printouts.
    /// </summary>
    public interface IAppointmentGrouping
    {
        string AppointmentGroupingId { get; }
        string AppointmentGroupingName { get; }
        object GetGroupKey(IAppointment appointment);
        IComparable GetOrderKey(IAppointment appointment);
        IConverter GetConverter(object obj, IEnumerable<IAppointment> appointments);
    }
}
