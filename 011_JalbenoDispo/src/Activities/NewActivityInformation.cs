/*
 * Collects the starting values for a new activity and computes the ones the user has not chosen.
 * Start time, end time, activity type, status and print flags each have a default flag. While that
 * flag is set, the getter derives the value from the activity type, production, stage, date or
 * IsMorning; the first explicit assignment clears the flag and stores the value. Because derived
 * values depend on each other, setters also raise PropertyChanged for the dependent properties, so
 * bound views re-read them. Several getters recompute on every read and therefore follow whatever
 * inputs are current.
 */
namespace Jalbeno.Dispo.Activities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    using Jalbeno.Core.InversionOfControl;
    using Jalbeno.Core.Interfaces;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Framework.Annotations;

    /// <summary>
    /// Implementation für die Initialisierungsparameter für die verschiedenen Varianten des neuen PAs/RAs (Doppelklick/Strg+N/Gruppe...)
    /// </summary>
    public class NewActivityInformation : INewActivityInformation, INotifyPropertyChanged
    {
        #region Konstruktoren

        /// <summary>
        /// Read by the Production setter: while false, choosing a production returns explicitly
        /// entered times to their defaults. It is false unless a constructor taking start and end
        /// sets it.
        /// </summary>
        public bool KeepTimes { get; set; }

        public NewActivityInformation(DateTime start, DateTime end)
        {
            IsDefaultStartTime = false;
            IsDefaultEndTime = false;
            Date = start.Date;
            StartTime = start.TimeOfDay;
            EndTime = end.TimeOfDay;
            m_activityStatus = ts_DataActivityStatus_C.GetDefaultNormalStatus();
            ActivityTargetVariant = ts_DataVariant_C.GetMasterVariant();
            // A start before 14:00 counts as morning, so 13:59 gives true and 14:00 gives false.
            // This selects between the morning and evening rehearsal defaults.
            IsMorning = StartTime.Hours < 14;
            KeepTimes = true;
        }

        /// <summary>
        /// Times, KeepTimes and IsMorning stay unset, so start and end come entirely from defaults;
        /// with IsMorning null, the evening values are used. Date is stored as passed, without
        /// cutting off its time part.
        /// </summary>
        public NewActivityInformation(DateTime date)
        {
            IsDefaultStartTime = true;
            IsDefaultEndTime = true;
            Date = date;
            m_activityStatus = ts_DataActivityStatus_C.GetDefaultNormalStatus();
            ActivityTargetVariant = ts_DataVariant_C.GetMasterVariant();
        }

        public NewActivityInformation(ts_DataActivity copyFrom)
        {
            // Production must be assigned before the times. Because KeepTimes is false here, its
            // setter turns the time default flags back on, and the following StartTime and EndTime
            // assignments clear them again.
            Production = copyFrom.Production;
            Date = copyFrom.Date;
            StartTime = copyFrom.StartTime.TimeOfDay;
            EndTime = copyFrom.EndTime.TimeOfDay;
            // The first print assignment also freezes the other print flag at the current activity
            // type's default and ends default print handling; PrintEnd then overwrites that frozen
            // value.
            PrintStart = copyFrom.PrintStartTime;
            PrintEnd = copyFrom.PrintEndTime;
            ActivityTargetVariant = copyFrom.Variant;
            Stage = copyFrom.Stage;
            ActivityType = copyFrom.ActivityType;
            Note = copyFrom.ArtisticNote;
            TechnicalNote = copyFrom.TechnicalNote;
            // LongNote stays null when the source has no long note.
            if (!string.IsNullOrEmpty(copyFrom.LongNote))
            {
                LongNote = copyFrom.LongNote;
            }

            // Going through the setter clears the default status flag, so the copied status is not
            // replaced by the production owner group's default.
            ActivityStatus = copyFrom.ActivityStatus;
            ActivityTargetVariant = copyFrom.Variant;
        }

        public ts_DataVariant ActivityTargetVariant { get; set; }

        public NewActivityInformation(DateTime start, DateTime end, bool keepTimes)
        {
            Date = start.Date;
            StartTime = start.TimeOfDay;
            EndTime = end.TimeOfDay;
            // The flags are set after the times because the StartTime and EndTime setters clear
            // them. With keepTimes false, the entered times stay stored but the getters return
            // defaults.
            IsDefaultStartTime = !keepTimes;
            IsDefaultEndTime = !keepTimes;
            m_activityStatus = ts_DataActivityStatus_C.GetDefaultNormalStatus();
            ActivityTargetVariant = ts_DataVariant_C.GetMasterVariant();

            IsMorning = StartTime.Hours < 14;
            KeepTimes = keepTimes;
        }

        #endregion

        public DateTime Date { get; set; }

        public ts_DataSeason Season
        {
            get
            {
                return ts_DataSeason_C.GetSeasonFromDate(Date);
            }
        }

        public TimeSpan StartTime
        {
            get
            {
                // Without an activity type, the stored time is returned even when the flag is set.
                // A performance uses the production's default start. A performance without a
                // production falls through to the rehearsal defaults, where IsMorning null counts
                // as evening.
                if (IsDefaultStartTime && ActivityType != null)
                {
                    if (ActivityType.IsPerformance && Production != null)
                    {
                        return Production.DefaultPerformanceStartTime.TimeOfDay;
                    }

                    if (IsMorning != null && IsMorning.Value)
                    {
                        return ActivityType.DefaultRehearsalStartMorning;
                    }

                    return ActivityType.DefaultRehearsalStartEvening;
                }

                return m_startTime;
            }

            set
            {
                m_startTime = value;
                IsDefaultStartTime = false;
                OnPropertyChanged("StartTime");
                // A derived end time is built from StartTime, so it changes as well.
                if (IsDefaultEndTime && ActivityType != null)
                {
                    OnPropertyChanged("EndTime");
                }
            }
        }

        public TimeSpan EndTime
        {
            get
            {
                if (IsDefaultEndTime && ActivityType != null)
                {
                    if (ActivityType == null)
                    {
                        return StartTime;
                    }

                    // For example, a rehearsal with a default start of 10:00 and a morning
                    // duration of 3 hours ends at 13:00. A performance ends at its start plus the
                    // production's duration, or at the start itself when no production is set.
                    if (ActivityType.IsPerformance)
                    {
                        if (Production != null)
                        {
                            return StartTime.Add(Production.Duration);
                        }
                    }
                    else
                    {
                        if (IsMorning == null || !IsMorning.Value)
                        {
                            return StartTime.Add(ActivityType.DefaultRehearsalDurationEvening);
                        }

                        return StartTime.Add(ActivityType.DefaultRehearsalDurationMorning);
                    }

                    return StartTime;
                }

                return m_endTime;
            }

            set
            {
                m_endTime = value;
                IsDefaultEndTime = false;
                OnPropertyChanged("EndTime");
                if (!IsDefaultStartTime && ActivityType != null)
                {
                    OnPropertyChanged("StartTime");
                }
            }
        }

        [CanBeNull]
        public ts_DataLocation Stage
        {
            get
            {
                return m_stage;
            }

            set
            {
                if (object.Equals(value, m_stage))
                {
                    return;
                }

                m_stage = value;
                OnPropertyChanged("Stage");
            }
        }

        [CanBeNull]
        public ts_DataProduction Production
        {
            get
            {
                return m_production;
            }

            set
            {
                if (object.Equals(value, m_production))
                {
                    return;
                }

                m_production = value;
                OnPropertyChanged("Production");

                // Explicit times survive a production change only when KeepTimes is true. A
                // performance type always returns to the default end time, which is taken from the
                // production's duration.
                if (!IsDefaultStartTime)
                {
                    IsDefaultStartTime = !KeepTimes;
                }

                if (!IsDefaultEndTime)
                {
                    if (ActivityType != null && ActivityType.IsPerformance)
                    {
                        // bei Vorstellungen immer die Default-Endzeit verwenden
                        IsDefaultEndTime = true;
                    }
                    else
                    {
                        IsDefaultEndTime = !KeepTimes;
                    }
                }

                // Raised whether or not a flag changed, since default start and end depend on the
                // production.
                OnPropertyChanged("StartTime");
                OnPropertyChanged("EndTime");

                OnPropertyChanged("PrintStart");
                OnPropertyChanged("PrintEnd");
            }
        }

        public ts_DataActivityStatus ActivityStatus
        {
            get
            {
                // Until a status is assigned, each read with a production takes the owner group's
                // default status and stores it. Without a production, the default normal status
                // set in the constructor remains.
                if (m_isDefaultStatus && Production != null)
                {
                    m_activityStatus = Production.OwnerGroup.DefaultActivityStatus;
                }

                return m_activityStatus;
            }

            set
            {
                m_isDefaultStatus = false;
                m_activityStatus = value;
                OnPropertyChanged("ActivityStatus");
            }
        }

        [CanBeNull]
        public ts_DataActivityType ActivityType
        {
            get
            {
                // The default type is recomputed on every read from Stage, IsMorning (null treated
                // as false), the weekday of Date and the types the current user may write.
                // IUserService is resolved each time.
                if (m_isDefaultActivityType)
                {
                    var userService = Dependency.Resolve<IUserService>();

                    return ts_DataActivityType_C.GetDefault(
                        Stage,
                        IsMorning != null ? IsMorning.Value : false,
                        Date.DayOfWeek,
                        userService.GetActivityTypesToWrite);
                }

                return m_activityType;
            }

            set
            {
                // The flag is cleared before the equality check, so even an assignment equal to
                // the stored field ends default computation, though in that case no change is
                // raised.
                m_isDefaultActivityType = false;
                if (object.Equals(value, m_activityType))
                {
                    return;
                }

                m_activityType = value;

                // Performances always use the default end time derived from the production.
                if (m_activityType != null && m_activityType.IsPerformance)
                {
                    IsDefaultEndTime = true;
                }

                OnPropertyChanged("ActivityType");
                if (IsDefaultStartTime)
                {
                    OnPropertyChanged("StartTime");
                }

                if (IsDefaultEndTime)
                {
                    OnPropertyChanged("EndTime");
                }

                if (m_isDefaultPrintTime)
                {
                    OnPropertyChanged("PrintStart");
                    OnPropertyChanged("PrintEnd");
                }
            }
        }

        /// <summary>
        /// Der User hat gezielt ein ActivityType ausgewählt (Kontextmenü), dann als nicht default kennzeichnen
        /// </summary>
        public bool IsDefaultActivityType
        {
            get
            {
                return m_isDefaultActivityType;
            }

            set
            {
                // Switching default handling off stores the currently computed type, so the shown
                // type stays the same instead of reverting to the old field value.
                if (!value && m_isDefaultActivityType)
                {
                    m_activityType = ActivityType;
                }

                m_isDefaultActivityType = value;
            }
        }

        public bool PrintStart
        {
            // Until a flag is set, both follow the activity type's default.
            get { return m_isDefaultPrintTime && ActivityType != null ? ActivityType.DefaultPrintStartTime : m_printStart; }
            // The first explicit print value also freezes the other one at the activity type's
            // default, so both stop following the type together.
            set
            {
                m_printStart = value;
                if (m_isDefaultPrintTime && ActivityType != null)
                {
                    m_printEnd = ActivityType.DefaultPrintEndTime;
                }

                m_isDefaultPrintTime = false;
            }
        }

        public bool PrintEnd
        {
            get { return m_isDefaultPrintTime && ActivityType != null ? ActivityType.DefaultPrintEndTime : m_printEnd; }
            set
            {
                m_printEnd = value;
                if (m_isDefaultPrintTime && ActivityType != null)
                {
                    m_printStart = ActivityType.DefaultPrintStartTime;
                }

                m_isDefaultPrintTime = false;
            }
        }

        [CanBeNull]
        public List<ts_DataVariant> ActivityVariants { get; set; }

        public bool? IsPrivate { get; set; }

        public string Note { get; set; }

        public string TechnicalNote { get; set; }

        public string LongNote { get; set; }

        /// <summary>
        /// Null means not known. The time defaults then use evening values, and the default
        /// activity type is chosen as for false.
        /// </summary>
        public bool? IsMorning { get; set; }

        /// <summary>
        /// Bei true wird die StartZeit aus den Defaults berechnet.
        /// Bei false wird der eingegebene Wert verwendet.
        /// </summary>
        public bool IsDefaultStartTime { get; set; }

        /// <summary>
        /// Bei true wird die EndZeit aus den Defaults berechnet.
        /// Bei false wird der eingegebene Wert verwendet.
        /// </summary>
        public bool IsDefaultEndTime { get; set; }

        private TimeSpan m_startTime;

        private TimeSpan m_endTime;

        private bool m_printStart;

        private bool m_printEnd;

        private ts_DataLocation m_stage;

        private ts_DataActivityType m_activityType;

        private ts_DataProduction m_production;

        private ts_DataActivityStatus m_activityStatus;

        /// <summary>
        /// false, wenn im Kontextmenü explizit ein ActivityType ausgewählt wurde, ansonsten wird er immer berechnet
        /// </summary>
        private bool m_isDefaultActivityType = true;

        private bool m_isDefaultPrintTime = true;

        /// <summary>
        /// Cleared by the ActivityStatus setter; while it is set, the getter takes the production
        /// owner group's default.
        /// </summary>
        private bool m_isDefaultStatus = true;

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
