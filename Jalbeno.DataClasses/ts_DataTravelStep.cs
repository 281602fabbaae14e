/*
 * Row of one travel step holding its day range, optional clock times, booking data and costs, and
 * deriving periods, nights and totals from them. The day setters drop the time of day. A missing
 * end day falls back to the start day, and missing times fall back to the full day, from midnight
 * to the last tick. Type, status, apartment and persons come from the data cache by key, and the
 * travel from a preloaded copy or the cache. Child steps and field values are queried on each
 * access. The explicit IAppointment members present the step as a calendar entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// One step of a travel: a journey or a stay from a start day to an end day, optionally with times, with its
    /// booking and costs (table TravelSteps). A step may belong to a parent step.
    /// </summary>
    [ts_Table("TravelStepId", "TravelSteps", "TravelStep")]
    public class ts_DataTravelStep : ts_DataBase, Jalbeno.Framework.IAppointment
    {
        public int TravelStepId => Get<int>("TravelStepId");
        public int TravelId { get => Get<int>("TravelId"); set => Set("TravelId", value); }
        public int StepTypeId { get => Get<int>("StepTypeId"); set => Set("StepTypeId", value); }
        public int TravelStepStatusId { get => Get<int>("TravelStepStatusId"); set => Set("TravelStepStatusId", value); }
        /// <summary>
        /// A step with a parent is listed in the parent's ChildSteps, which filters on this column.
        /// </summary>
        public int? ParentStepId { get => Get<int?>("ParentStepId"); set => Set("ParentStepId", value); }
        public int? ApartmentId { get => Get<int?>("ApartmentId"); set => Set("ApartmentId", value); }
        public int? DifferentInvoiceRecipientId { get => Get<int?>("DifferentInvoiceRecipientId"); set => Set("DifferentInvoiceRecipientId", value); }
        /// <summary>
        /// Setting strips the time of day, so clock times live only in StartTime and EndTime.
        /// </summary>
        public DateTime StartDateDateTime { get => Get<DateTime>("Start"); set => Set("Start", value.Date); }
        /// <summary>The last day; the start day when none is set.</summary>
        public DateTime EndDateDateTime { get => Get<DateTime?>("End") ?? StartDateDateTime; set => Set("End", value.Date); }
        public Date StartDate => Date.FromDateTime(StartDateDateTime);
        public DateTime? StartTime { get => Get<DateTime?>("StartTime"); set => Set("StartTime", value); }
        public DateTime? EndTime { get => Get<DateTime?>("EndTime"); set => Set("EndTime", value); }
        public string From { get => Get<string>("From"); set => Set("From", value); }
        public string Destination { get => Get<string>("Destination"); set => Set("Destination", value); }
        public string BookingNumber { get => Get<string>("BookingNumber"); set => Set("BookingNumber", value); }
        public string TicketNumber { get => Get<string>("TicketNumber"); set => Set("TicketNumber", value); }
        public string BookingName { get => Get<string>("BookingName"); set => Set("BookingName", value); }
        public string FlightTrainNumber { get => Get<string>("FlightTrainNumber"); set => Set("FlightTrainNumber", value); }
        public string Notes { get => Get<string>("Notes"); set => Set("Notes", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        /// <summary>The flat costs of the step.</summary>
        public decimal Costs { get => Get<decimal>("Costs"); set => Set("Costs", value); }
        public decimal DailyCosts { get => Get<decimal>("DailyCosts"); set => Set("DailyCosts", value); }
        /// <summary>
        /// Null means not stated; PayedByTravelerStatus maps it to NotSet.
        /// </summary>
        public bool? PayedByTravler { get => Get<bool?>("PayedByTravler"); set => Set("PayedByTravler", value); }
        public bool IsCheckedin { get => Get<bool>("IsCheckedin"); set => Set("IsCheckedin", value); }
        /// <summary>
        /// When both flags are set, ts_DataTravelStep_C.SetImages shows the check-out image.
        /// </summary>
        public bool IsCheckedout { get => Get<bool>("IsCheckedout"); set => Set("IsCheckedout", value); }

        /// <summary>The start time, else the start day's beginning; the end time, else the end day's end.</summary>
        public DateTime Start => StartTime ?? StartDateDateTime.Date;
        /// <summary>
        /// Without an end time the end is the last tick of the end day: a step from day 1 to day 3
        /// without times ends just before midnight at the close of day 3.
        /// </summary>
        public DateTime End => EndTime ?? EndDateDateTime.Date.AddDays(1).AddTicks(-1);
        /// <summary>
        /// Whole days from start day to end day, with times ignored; ts_DataTravel.GetPeriodOfSteps
        /// takes the minimum start and maximum end of these.
        /// </summary>
        public DatePeriod Period => new DatePeriod(StartDate, Date.FromDateTime(EndDateDateTime));
        /// <summary>
        /// The exact span including times; the calendar entry uses this one.
        /// </summary>
        public Zeitraum DateTimePeriod => new Zeitraum(Start, End);

        /// <summary>The nights of a stay (0 for a journey).</summary>
        public int NumberOfNights => StepType?.IsOvernightStay == true ? Math.Max(0, (EndDateDateTime.Date - StartDateDateTime.Date).Days) : 0;
        /// <summary>The daily costs over the step: per night for a stay, per day for a journey.</summary>
        public decimal SumDailyCosts => DailyCosts * (StepType?.IsOvernightStay == true ? NumberOfNights : (EndDateDateTime.Date - StartDateDateTime.Date).Days + 1);
        /// <summary>
        /// Flat plus daily costs. A stay from day 1 to day 4 with Costs 50 and DailyCosts 80 counts
        /// 3 nights: 50 + 240 = 290. A journey from day 1 to day 3 counts 3 days, both ends
        /// included, and also gives 290.
        /// </summary>
        public decimal TotalCosts => Costs + SumDailyCosts;

        public ts_DataTravelStepType StepType
        {
            // Null when the id is not found in the cache, which is why the cost and flag members
            // test StepType with ?.
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTravelStepType_C, ts_DataTravelStepType>(StepTypeId);
            // Stores only the id; assigning null throws a NullReferenceException.
            set => StepTypeId = value.TravelStepTypeId;
        }

        public ts_DataTravelStepStatus BookingStatus
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTravelStepStatus_C, ts_DataTravelStepStatus>(TravelStepStatusId);
            set => TravelStepStatusId = value.TravelStepStatusId;
        }

        /// <summary>
        /// Prefers the travel set by ts_DataTravelStep_C.LoadTravels, so steps loaded in bulk do
        /// not each look up their travel.
        /// </summary>
        public ts_DataTravel Travel => LoadedTravel ?? ts_evt.DataCache.GetLoadedRow<ts_DataTravel_C, ts_DataTravel>(Connection, TravelId);
        public ts_DataTravelStep ParentStep => ParentStepId == null ? null : ts_evt.DataCache.GetLoadedRow<ts_DataTravelStep_C, ts_DataTravelStep>(Connection, ParentStepId.Value);
        /// <summary>
        /// Runs a new query on every access and gives an empty list for an unsaved step, so keep
        /// the result instead of reading the property in a loop.
        /// </summary>
        public IList<ts_DataTravelStep> ChildSteps => IsNew ? new List<ts_DataTravelStep>()
            : new ts_DataTravelStep_C(Connection ?? ts_evt.aktConnection, new TravelStepFilter { ParentStepIds = new[] { TravelStepId } }).ToList();
        public ts_DataLocation Apartment => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(ApartmentId);
        public ts_DataPerson DifferentInvoiceRecipient => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(DifferentInvoiceRecipientId);

        /// <summary>Whether the traveler pays the step himself (PayedByTravler; null: not stated).</summary>
        public PayedByTravelerStatus PayedByTravelerStatus => PayedByTravler switch { true => PayedByTravelerStatus.Payed, false => PayedByTravelerStatus.NotPayed, _ => PayedByTravelerStatus.NotSet };
        public int? OrganisationId { get => Get<int?>("OrganisationId"); set => Set("OrganisationId", value); }
        /// <summary>The company that carries out the step (airline, hotel, ...).</summary>
        public ts_DataPerson Organisation => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(OrganisationId);
        /// <summary>
        /// Like ChildSteps, this is queried anew on each access, filtered on this step's id.
        /// </summary>
        public IList<ts_DataTravelStepFieldData> TravelStepFields => IsNew ? new List<ts_DataTravelStepFieldData>() : new ts_DataTravelStepFieldData_C(Connection ?? ts_evt.aktConnection, this).ToList();
    
        #region IAppointment (a step of a travel in a calendar: its type, from where to where)
        Zeitraum Jalbeno.Framework.IAppointment.Period => DateTimePeriod;
        /// <summary>
        /// Joins From and Destination with " - " and skips empty parts: A and B give "A - B", A
        /// alone gives "A", and neither gives an empty string.
        /// </summary>
        string Jalbeno.Framework.IAppointment.AppointmentSubject => string.Join(" - ", new[] { From, Destination }.Where(n => !string.IsNullOrEmpty(n)));
        string Jalbeno.Framework.IAppointment.Description => Notes;
        /// <summary>
        /// The apartment's name when the step has an apartment found in the cache, else the
        /// destination.
        /// </summary>
        string Jalbeno.Framework.IAppointment.Location => Apartment?.Name ?? Destination;
        string Jalbeno.Framework.IAppointment.Category => StepType?.Name;
        Jalbeno.Framework.eAppStatus Jalbeno.Framework.IAppointment.AppStatus => Jalbeno.Framework.eAppStatus.OnStreet;
        string Jalbeno.Framework.IAppointment.Key => "TravelStep" + TravelStepId;
        Jalbeno.Framework.BackAndForeColor Jalbeno.Framework.IAppointment.Colors => new Jalbeno.Framework.BackAndForeColor();
        bool Jalbeno.Framework.IAppointment.Highlight => false;
        /// <summary>
        /// A step without a start time shows as all day, even if it has an end time.
        /// </summary>
        bool Jalbeno.Framework.IAppointment.AllDay => !StartTime.HasValue;
        System.Drawing.Image Jalbeno.Framework.IAppointment.AppointmentImage => Image;
        /// <summary>The image the step shows (<see cref="ts_DataTravelStep_C.SetImages"/>); none until set.</summary>
        public System.Drawing.Image Image { get; internal set; }
        /// <summary>The travel read at once for many steps (<see cref="ts_DataTravelStep_C.LoadTravels"/>).</summary>
        internal ts_DataTravel LoadedTravel { get; set; }
        /// <summary>
        /// Handlers are dropped, so a step never raises PropertyChanged through this interface.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged { add { } remove { } }
        /// <summary>
        /// The format and provider are ignored.
        /// </summary>
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToString();
        #endregion
}
}
