// Stand-in for Microsoft.Exchange.WebServices.Data.Appointment (EWS Managed API, not served): an appointment kept by the
// in-memory stand-in server. Save creates it in a folder, Update writes its values back, Delete removes it.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Save, Update and Delete in this stub only change the in-memory ExchangeStore and ignore
    /// their mode arguments. Unlike EWS, no request reaches a server, no invitations or
    /// cancellations are sent, and every delete removes the item outright.
    /// </summary>
    public class Appointment
    {
        public Appointment(ExchangeService service) { Service = service; }

        public ExchangeService Service { get; }
        public ItemId Id { get; private set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public TimeZoneInfo StartTimeZone { get; set; }
        public string Subject { get; set; }
        public MessageBody Body { get; set; }
        public bool IsAllDayEvent { get; set; }
        public bool IsReminderSet { get; set; } = true;
        public ExtendedPropertyCollection ExtendedProperties { get; } = new ExtendedPropertyCollection();

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value) => ExtendedProperties.Set(extendedPropertyDefinition, value);

        internal static Appointment FromRecord(ExchangeService service, ExchangeStore.ItemRecord record)
        {
            var v = record.Values;
            var appointment = new Appointment(service)
            {
                Id = new ItemId(record.Id), Start = v.Start, End = v.End, StartTimeZone = v.StartTimeZone, Subject = v.Subject,
                Body = v.Body, IsAllDayEvent = v.IsAllDayEvent, IsReminderSet = v.IsReminderSet
            };
            foreach (var p in v.ExtendedProperties) appointment.SetExtendedProperty(p.Key, p.Value);
            return appointment;
        }

        private AppointmentValues Values() => new AppointmentValues
        {
            Start = Start, End = End, StartTimeZone = StartTimeZone, Subject = Subject, Body = Body?.Text, IsAllDayEvent = IsAllDayEvent,
            IsReminderSet = IsReminderSet,
            ExtendedProperties = ExtendedProperties.Select(p => new System.Collections.Generic.KeyValuePair<ExtendedPropertyDefinition, object>(p.PropertyDefinition, p.Value)).ToList()
        };

        public Task Save(FolderId destinationFolderId, SendInvitationsMode sendInvitationsMode)
        {
            lock (ExchangeStore.Lock)
            {
                var folder = ExchangeStore.Resolve(Service, destinationFolderId);
                var record = new ExchangeStore.ItemRecord { Id = ExchangeStore.NewId(), FolderId = folder.Id, Values = Values() };
                ExchangeStore.Items[record.Id] = record;
                Id = new ItemId(record.Id);
            }
            return Task.CompletedTask;
        }

        public Task Update(ConflictResolutionMode conflictResolutionMode, SendInvitationsOrCancellationsMode sendInvitationsOrCancellationsMode)
        {
            lock (ExchangeStore.Lock)
            {
                if (Id == null || !ExchangeStore.Items.TryGetValue(Id.UniqueId, out var record))
                    throw new ServiceResponseException("The appointment was not found.");
                record.Values = Values();
            }
            return Task.CompletedTask;
        }

        public Task Delete(DeleteMode deleteMode)
        {
            lock (ExchangeStore.Lock)
            {
                if (Id == null || !ExchangeStore.Items.Remove(Id.UniqueId))
                    throw new ServiceResponseException("The appointment was not found.");
            }
            return Task.CompletedTask;
        }
    }
}
