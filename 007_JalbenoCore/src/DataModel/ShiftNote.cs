namespace Jalbeno.Core.DataModel
{
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Perso;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.DataTypes.Enums;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Extensions;
    using Jalbeno.Framework.Tools;

    /// <summary>
    /// Helperclass to describe a ShiftNote.
    /// </summary>
    public class ShiftNote
    {
        /// <summary>
        /// Gets the total sum item.
        /// </summary>
        /// <value>
        /// The total sum item.
        /// </value>
        [NotNull]
        public SumItem TotalSumItem { get; set; } = new SumItem();

        /// <summary>
        /// Gets the sum item.
        /// </summary>
        /// <value>
        /// The sum item.
        /// </value>
        [NotNull]
        public SumItem SumItem { get; set; } = new SumItem();

        /// <summary>
        /// Initializes a new instance of the <see cref="ShiftNote"/> class.
        /// </summary>
        public ShiftNote(ts_DataPersStatus status)
        {
            // Copies the values from the status once, so later changes to the status do not show
            // up here.
            this.StartDate = Date.FromDateTime(status.StartDate);
            this.EndDate = Date.FromDateTime(status.EndDate);
            this.StartTime = status.StartTime.HasValue ? status.Start : null;
            this.EndTime = status.EndTime.HasValue ? status.End : null;
            this.Contract = status.Contract;
            this.Person = status.Person;
            this.Shift = status.StatusTyp;
            this.Status1 = status.StatusStatus;
            this.ApplicationText = status.Summary;
            this.CalculatableDays = status.Days;
            // The request date stays null when the status has none.
            this.DateOfRequest = status.DateOfRequest == null ? (Date?)null : Date.FromDateTime(status.DateOfRequest.Value);
        }

        /// <summary>
        /// Gets the date period string.
        /// </summary>
        /// <param name="dateFormat">The date format.</param>
        /// <param name="timeFormat">The time format.</param>
        /// <returns>
        /// Returns the date period as string.
        /// </returns>
        public string GetDatePeriodString(string dateFormat = "d", string timeFormat = "HH:mm")
        {
            // Start and end are joined by a hyphen; a time follows the date only where one is set.
            return this.GetStartString(dateFormat, timeFormat) + "-" + this.GetEndString(dateFormat, timeFormat);
        }

        /// <summary>
        /// Gets the end string.
        /// </summary>
        /// <param name="dateFormat">The date format.</param>
        /// <param name="timeFormat">The time format.</param>
        /// <returns>
        /// Returns the start date as string.
        /// </returns>
        public string GetStartString(string dateFormat = "d", string timeFormat = "HH:mm")
        {
            var retStartDateString = this.StartDate.ToString(dateFormat);
            if (this.StartTime.HasValue)
            {
                retStartDateString = retStartDateString.AddWithSpace(this.StartTime.Value.ToString(timeFormat));
            }

            return retStartDateString;
        }

        /// <summary>
        /// Gets the end string.
        /// </summary>
        /// <param name="dateFormat">The date format.</param>
        /// <param name="timeFormat">The time format.</param>
        /// <returns>
        /// Returns the end date as string.
        /// </returns>
        public string GetEndString(string dateFormat = "d", string timeFormat = "HH:mm")
        {
            var retEndDateString = this.EndDate.ToString(dateFormat);
            if (this.EndTime.HasValue)
            {
                retEndDateString = retEndDateString.AddWithSpace(this.EndTime.Value.ToString(timeFormat));
            }

            return retEndDateString;
        }

        /// <summary>
        /// Gets or sets the date of request.
        /// </summary>
        /// <value>
        /// The date of request.
        /// </value>
        public Date? DateOfRequest { get; set; }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        public Date StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        public Date EndDate { get; set; }

        /// <summary>
        /// Gets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public System.DateTime? StartTime { get; set; }

        /// <summary>
        /// Gets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public System.DateTime? EndTime { get; set; }

        /// <summary>
        /// Gets the date time period.
        /// </summary>
        /// <value>
        /// The date time period.
        /// </value>
        public Zeitraum DateTimePeriod
        {
            get
            {
                // Without a start time the period begins at midnight of the start date.
                System.DateTime retStartDateTime = this.StartDate.ToDateTime();
                if (this.StartTime.HasValue)
                {
                    retStartDateTime = retStartDateTime.AddTime(this.StartTime.Value);
                }

                System.DateTime retEndDateTime = this.EndDate.ToDateTime();
                if (this.EndTime.HasValue)
                {
                    retEndDateTime = retEndDateTime.AddTime(this.EndTime.Value);
                }
                else
                {
                    // Without an end time the whole end day counts, so the period runs up to
                    // midnight after the end date.
                    retEndDateTime = retEndDateTime.AddDays(1);
                }

                return new Zeitraum(retStartDateTime, retEndDateTime);
            }
        }

        /// <summary>
        /// Gets the shift.
        /// </summary>
        /// <value>
        /// The shift.
        /// </value>
        public ts_DataAZTypen Shift { get; private set; }

        /// <summary>
        /// Gets or sets the contrcat the shift belongs to.
        /// </summary>
        /// <value>
        /// The contract.
        /// </value>
        [CanBeNull]
        public ts_DataContract Contract { get; private set; }

        /// <summary>
        /// Gets the person.
        /// </summary>
        /// <value>
        /// The person.
        /// </value>
        public ts_DataPerson Person { get; private set; }

        /// <summary>
        /// Gets or sets the status of the application.
        /// </summary>
        /// <value>
        /// The status of the application.
        /// </value>
        public eStatusStatus Status1 { get; set; }

        /// <summary>
        /// Gets or sets the application text.
        /// </summary>
        /// <value>
        /// The application text.
        /// </value>
        public string ApplicationText { get; set; }

        /// <summary>
        /// Gets the name of the status.
        /// </summary>
        /// <value>
        /// The name of the status.
        /// </value>
        public string StatusName
        {
            get
            {
                // Sick notes and leave requests use different status texts, chosen by the formula
                // of the time account.
                if (this.Shift.TimeAccount.Formula == tsFormula_LeaveStatus.Sick)
                {
                    return GetSickDescription(this.Status1);
                }

                return GetLeaveDescription(this.Status1);
            }
        }

        /// <summary>
        /// Gets the name of the status.
        /// </summary>
        /// <value>
        /// The name of the status.
        /// </value>
        public string StatusPrintName
        {
            get
            {
                if (this.Shift.TimeAccount.Formula == tsFormula_LeaveStatus.Sick)
                {
                    return GetSickPrintName(this.Status1);
                }

                // For leave, the print name is the same as the screen description.
                return GetLeaveDescription(this.Status1);
            }
        }

        /// <summary>
        /// Gets the leave description.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Returns the description for a status.</returns>
        public static string GetLeaveDescription(eStatusStatus item)
        {
            // request is checked before approved, so a value that carries the bits of both reads as a
            // request.
            if (item.HasFlag(eStatusStatus.request))
            {
                return Properties.Resources.ShiftNote_Leave_Request;
            }
            
            if (item.HasFlag(eStatusStatus.approved))
            {
                return Properties.Resources.ShiftNote_Leave_Approved;
            }

            // Any other value falls back to the enum's own text.
            return item.ConvertToString();
        }

        /// <summary>
        /// Gets the sick description.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Returns the sick description for a status.</returns>
        public static string GetSickDescription(eStatusStatus item)
        {
            // request is checked first, so it wins when the bits of approved are set as well.
            if (item.HasFlag(eStatusStatus.request))
            {
                return Properties.Resources.ShiftNote_Sick_Request;
            }

            if (item.HasFlag(eStatusStatus.approved))
            {
                return Properties.Resources.ShiftNote_Sick_Approved;
            }

            return item.ConvertToString();
        }

        /// <summary>
        /// Gets the sick description.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Returns the sick description for a status.</returns>
        public static string GetSickPrintName(eStatusStatus item)
        {
            if (item.HasFlag(eStatusStatus.request))
            {
                return Properties.Resources.ShiftNote_SickPrint_Request;
            }

            if (item.HasFlag(eStatusStatus.approved))
            {
                return Properties.Resources.ShiftNote_SickPrint_Approved;
            }

            return item.ConvertToString();
        }

        /// <summary>
        /// Gets or sets the calculatable days.
        /// </summary>
        /// <value>
        /// The calculatable days.
        /// </value>
        public double CalculatableDays { get; set; }

        /// <summary>
        /// Gets the Info string to a shift.
        /// </summary>
        /// <returns>
        /// Returns the shift as string.
        /// </returns>
        public override string ToString()
        {
            var reason = Properties.Resources.ShiftNote_ApplicationForLeave;

            // The default reason is an application for leave; sick time accounts switch it to a
            // sick note.
            if (this.Shift.TimeAccount.Formula == tsFormula_LeaveStatus.Sick)
            {
                reason = Properties.Resources.ShiftNote_SickNote;
            }

            return this.ToString(reason);
        }

        /// <summary>
        /// Gets the Info string to a shift.
        /// </summary>
        /// <param name="reason">The reason.</param>
        /// <returns>
        /// Returns the shift as string.
        /// </returns>
        public string ToString(string reason)
        {
            // Gives the reason, the application text in brackets, then the subject with the person
            // and the date period.
            return reason.AddWithBrackets(this.ApplicationText).AddWithSpace(string.Format(Properties.Resources.ShiftNote_Subject, this.Person, this.GetDatePeriodString()));
        }
    }
}
