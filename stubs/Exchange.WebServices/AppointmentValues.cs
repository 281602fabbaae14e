// Part of the Exchange Web Services stand-in: what the stand-in server stores of an appointment.
using System;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    internal sealed class AppointmentValues
    {
        public DateTime Start;
        public DateTime End;
        public TimeZoneInfo StartTimeZone;
        public string Subject;
        public string Body;
        public bool IsAllDayEvent;
        public bool IsReminderSet;
        public List<KeyValuePair<ExtendedPropertyDefinition, object>> ExtendedProperties = new List<KeyValuePair<ExtendedPropertyDefinition, object>>();
    }
}
