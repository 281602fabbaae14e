using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework;

namespace Jalbeno.Core
{
    /// <summary>Appointments grouped by the registered groupings (see <see cref="AppointmentService"/>).</summary>
    public interface IAppointmentService
    {
        /// <summary>The grouping registered under the id, or null.</summary>
        IAppointmentGrouping GetAppointmentGrouping(string groupingId);

        IEnumerable<IGrouping<object, IAppointment>> GroupAppointments(IEnumerable<IAppointment> appointments, IAppointmentGrouping grouping);
    }
}
