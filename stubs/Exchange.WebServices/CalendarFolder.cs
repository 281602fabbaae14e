// Stand-in for Microsoft.Exchange.WebServices.Data.CalendarFolder (EWS Managed API, not served).
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// FindAppointments ignores the view's PropertySet and returns every stored value of each
    /// matching appointment, unlike EWS.
    /// </summary>
    public class CalendarFolder : Folder
    {
        public CalendarFolder(ExchangeService service) : base(service) { }

        public static Task<CalendarFolder> Bind(ExchangeService service, FolderId id)
        {
            lock (ExchangeStore.Lock)
            {
                return Task.FromResult(FromRecord(new CalendarFolder(service), ExchangeStore.Resolve(service, id)));
            }
        }

        /// <summary>The appointments of this folder that overlap the view's period, earliest first.</summary>
        public Task<FindItemsResults<Appointment>> FindAppointments(CalendarView view)
        {
            lock (ExchangeStore.Lock)
            {
                var found = ExchangeStore.Items.Values
                    .Where(i => i.FolderId == Id.UniqueId && i.Values.Start < view.EndDate && i.Values.End > view.StartDate)
                    .OrderBy(i => i.Values.Start)
                    .ToList();
                var page = found.Take(view.MaxItemsReturned ?? int.MaxValue).Select(i => Appointment.FromRecord(Service, i)).ToList();
                return Task.FromResult(new FindItemsResults<Appointment>(page, found.Count));
            }
        }
    }
}
