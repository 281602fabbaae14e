/*
 * Extends Framework.IAppointment with notes text. A second extension adds flags for showing start
 * and end times and for checked-in, checked-out and paid state.
 */
namespace Jalbeno.Core.Interfaces
{
    public interface IAppointmentWithNotes : Framework.IAppointment
    {
        string Notes { get; }
    }

    public interface IAppointmentWithShowTimeOption : Framework.IAppointment
    {
        bool ShowStartTime { get; }

        bool ShowEndTime { get; }

        bool CheckedIn { get; }

        bool CheckedOut { get; }

        bool IsPaid { get; }
    }
}
