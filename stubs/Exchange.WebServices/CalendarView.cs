// Stand-in for Microsoft.Exchange.WebServices.Data.CalendarView (EWS Managed API, not served): a period to find
// appointments in.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    public class CalendarView
    {
        public CalendarView(DateTime startDate, DateTime endDate) { StartDate = startDate; EndDate = endDate; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int? MaxItemsReturned { get; set; }
        public PropertySet PropertySet { get; set; }
    }
}
