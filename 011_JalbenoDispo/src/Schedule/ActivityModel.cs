/*
 * Wraps one activity data object as a bindable row model for the schedule grid and defines the
 * settings, row, date and column types that the grid uses with it. ActivityModel reads and writes
 * through to the wrapped activity. While a pending new-activity record is attached, it serves
 * start, end, print flags and category from that record instead. The first time-related edit
 * writes the category into the activity and drops the record. Day information, department
 * information and the status icon list are fetched lazily and cached. Some setters clear these
 * caches, and Refresh clears the icon list. Column objects carry per-column delegates that the
 * grid calls with an ActivityModel to read, format, colour and edit cell values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Layout;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Activities;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Localization;
using Jalbeno.DataClasses;


namespace Jalbeno.Dispo.Schedule
{
	/// <summary>
	/// Change notifications go out under the model's own property names. Equality and hashing
	/// follow the wrapped activity, so two models over the same activity count as one key.
	/// </summary>
	public class ActivityModel : INotifyPropertyChanged
	{
		private readonly ts_DataActivity m_activity;
		private readonly IActivityDepartmentInformationService m_activityDepartmentInformationService;
		[CanBeNull] private readonly ts_DataDepartment m_department;
		/// <summary>
		/// Cached calendar day. It is null until first read, and it is reset when the activity's
		/// start changes.
		/// </summary>
		private DayInfo m_dayInfo;
		/// <summary>
		/// Pending values for an activity that is still being created. While this is set,
		/// StartTime, End, PrintStart, PrintEnd and ActivityCategory read from it.
		/// </summary>
		private INewActivityInformation m_newActivityInformation;
		private ActivityDepartmentInformation m_activityDepartmentInformation;
		/// <summary>
		/// Cached icon list. Null means it is rebuilt on the next read of InformationImages.
		/// </summary>
		private IList<Image> m_informationImages;

		public bool IsDirty
		{
			get
			{
				// && binds tighter than ||, so the details only count when they have been
				// initialised and exist.
				return m_activity.IsDirty || m_activity.IsActivityDetailsInitialised && m_activity.AuffDetails != null && m_activity.AuffDetails.IsDirty;
			}
		}

		/// <summary>
		/// Relays the activity's change events. A "Start" change clears the cached DayInfo, because
		/// the date may have moved, and announces the three properties derived from it. Every other
		/// name is forwarded unchanged.
		/// </summary>
		private void ActivityOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			switch (propertyChangedEventArgs.PropertyName)
			{
				case "Start":
					// Goes through the setter, which raises nothing, so DayInfo is announced
					// explicitly below.
					DayInfo = null;
					OnPropertyChanged("StartTime");
					OnPropertyChanged("Date");
					OnPropertyChanged("DayInfo");
					break;
				case "End":
					OnPropertyChanged("End");
					break;
				default:
					OnPropertyChanged(propertyChangedEventArgs.PropertyName);
					break;
			}
		}

		public bool ShowHistoryIcons { get; set; }

		/// <summary>
		/// True while pending information exists or the activity itself is new. Assigning any value
		/// is only allowed once the activity is no longer new. It drops the pending information, so
		/// getters then read the activity.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return m_newActivityInformation != null || m_activity.IsNew;
			}
			set
			{
				if (m_activity.IsNew) throw new ApplicationException("Activity is still new!");
				m_newActivityInformation = null;
			}
		}

		[CanBeNull]
		public ts_DataDepartment Department
		{
			get { return m_department; }
		}

		public bool IsDeleted
		{
			get { return m_activity.IsDeleted; }
		}

		public int ActivityId
		{
			get { return m_activity.ActivityId; }
		}

		/// <summary>
		/// Only the icon cache is cleared. DayInfo and department information stay cached.
		/// </summary>
		public void Refresh()
		{
			 m_informationImages=null;
		}

		/// <summary>
		/// Built once and then reused. Icons are added in this order: additional appointment,
		/// secret, change-log image, linked parent. That gives up to four entries, even though the
		/// initial capacity is two. ShowHistoryIcons is read only at build time, so changing it
		/// takes effect after Refresh.
		/// </summary>
		public IList<Image> InformationImages
		{
			get
			{
				if (m_informationImages == null)
				{
					m_informationImages = new List<Image>(2);
					if (m_activity.Production.ProductionType == ProductionType.AdditionalAppointment)
					{
						m_informationImages.Add(ImageResources.Asterisk_8x8);
					}

					if (m_activity.IsSecret)
					{
						m_informationImages.Add(ImageResources.Lock_8x8);
					}

					if (ShowHistoryIcons)
					{
						string changeLogTooltipText = null;
						Image img;
						// The tooltip text is filled in by the service but discarded here, and
						// only the image is used.
						ActivityService.GetChangeLogInformation(Activity, out img, ref changeLogTooltipText);

						if (img != null) m_informationImages.Add(img);
					}

					if (m_activity.ParentActivityId != null)
					{
						m_informationImages.Add(ImageResources.Link_8x8);
					}
				}
				return m_informationImages;
			}
		}

		public string ToolTip
		{
			get; set;
		}

		public DateTime StartTime
		{
			get
			{
				// The pending time of day is laid onto the base date. For example, a pending 10:00
				// yields BaseDatePeriod.Start plus ten hours, not the activity's own date.
				return m_newActivityInformation != null ? ts_DateTime.BaseDatePeriod.Start.Add(m_newActivityInformation.StartTime) : m_activity.StartTime;
			}
			// Writes the activity first. If values are still pending, it fixes the category as
			// currently seen (possibly the pending one) into the activity before dropping the
			// pending record. Reversing these two steps would lose the pending category.
			set
			{
				m_activity.StartTime = value;
				if (m_newActivityInformation != null)
				{
					m_activity.ActivityType = ActivityCategory;
					m_newActivityInformation = null;
				}
			}
		}

		public TimePeriodWithPrintOption TimePeriodWithPrintOption
		{
			get { return new TimePeriodWithPrintOption(new Zeitraum(StartTime, End), PrintStart, PrintEnd); }
			// StartTime is assigned first and drops any pending record, so the later setters no
			// longer take their pending branch.
			set
			{
				StartTime = value.Period.Start;
				End = value.Period.End;
				PrintStart = value.PrintStart;
				PrintEnd = value.PrintEnd;
			}
		}

		public bool KeepDuration
		{
			// A new activity always keeps its duration.
			get { return Activity.ActivityType.KeepDuration || m_activity.IsNew; }
		}

		public bool PrintStart
		{
			get { return m_newActivityInformation != null ? m_newActivityInformation.PrintStart : m_activity.PrintStartTime; }
			set { m_activity.PrintStartTime = value;
				if (m_newActivityInformation != null)
				{
					m_activity.ActivityType = ActivityCategory;
					m_newActivityInformation = null;
				}
			}
		}

		public bool PrintEnd
		{
			get { return m_newActivityInformation != null ? m_newActivityInformation.PrintEnd : m_activity.PrintEndTime; }
			set { m_activity.PrintEndTime = value;
				if (m_newActivityInformation != null)
				{
					m_activity.ActivityType = ActivityCategory;
					m_newActivityInformation = null;
				}
			}
		}

		public eAppStatus AppStatus
		{
			get { return m_activity.AppStatus; }
		}

		public DateTime End
		{
			get
			{
				return m_newActivityInformation != null ? ts_DateTime.BaseDatePeriod.Start.Add(m_newActivityInformation.EndTime) : m_activity.End;
			}
			set
			{
				m_activity.End = value;
				if (m_newActivityInformation != null)
				{
					m_activity.ActivityType = ActivityCategory;
					m_newActivityInformation = null;
				}
			}
		}

		public DateTime Date
		{
			get { return m_activity.Date; }
			set { m_activity.Date = value; }
		}

		public Date Date2
		{
			get { return m_activity.Date2; }
		}

		public DayInfo DayInfo
		{
			get
			{
				// Looked up in the shared calendar cache by the activity's date and kept until the
				// start changes.
				return m_dayInfo ?? (m_dayInfo = ts_evt.BasicCache.GetCalenderDay(m_activity.Date2));
			}
			set
			{
				m_dayInfo = value;
			}
		}

		public string Title
		{
			get { return m_activity.TitleFormatted; }
		}

		public string ProductionActivityNumber
		{
			// Performances show their production numbers joined with "/". Every other category
			// shows ProbenNr().
			get { return m_activity.ActivityType.Category == ActivityTypeCategory.Performance ? m_activity.GetProductionNumbers("/") : m_activity.ProbenNr(); }
		}

		public string Note
		{
			get { return m_activity.ArtisticNote; }
			set { m_activity.ArtisticNote = value; }
		}

		public string LongNote
		{
			get { return m_activity.LongNote; }
			set { m_activity.LongNote = value; }
		}
		
		public string TechnicalNote
		{
			get { return m_activity.TechnicalNote; }
			set { m_activity.TechnicalNote = value; }
		}

		public bool IsPrivate
		{
			get { return m_activity.IsSecret; }
			set
			{ 
				m_activity.IsSecret = value;
				// The lock icon depends on IsSecret, so the icon list is rebuilt.
				m_informationImages = null;
			}
		}

		public bool IsPublishedInWebToday
		{
			get { return m_activity.PublishWeb; }
		}

		[CanBeNull]
		public string DepartmentNote
		{
			// Null when there is no department or no department information.
			get
			{
				return DepartmentInformation != null ? DepartmentInformation.Note : null;
			}
			// Without a department or its information, the assignment is silently ignored. The
			// same holds for the other department setters below.
			set
			{
				if (Department == null) return;
				if (DepartmentInformation != null)
				{
					DepartmentInformation.Note = value;
				}
			}
		}

		public double? DepartmentShift
		{
			get
			{
				// Falls back to 1 shift when no department information is available.
				return DepartmentInformation != null ? DepartmentInformation.GetShiftCount() : 1;
			}
			set
			{
				if (Department == null) return;
				if (DepartmentInformation != null)
				{
					DepartmentInformation.SetShiftCount(value);
				}
			}
		}

		public bool IsCanceledActivityPayLiable
		{
			get
			{ 
				return DepartmentInformation != null && DepartmentInformation.IsCanceledActivityPayLiable; 
			}
			set 
			{
				if (Department == null) return;
				if (DepartmentInformation != null)
				{
					DepartmentInformation.IsCanceledActivityPayLiable = value; 
				}
			}
		}

		public bool HasSpecialShiftCount
		{
			get { return DepartmentInformation?.HasSpecialShiftCount ?? false; }
		}

		public ts_DataActivityStatus ActivityStatus
		{
			get { return m_activity.ActivityStatus; }
			set { m_activity.ActivityStatus = value; }
		}

		[CanBeNull]
		public IEnumerable<ts_DataOwnerGroup> PossibleProductionGroups { get; set; }

		[NotNull]
		public ts_DataProduction Production
		{
			get { return m_activity.Production; }
			// Clears the icon and tooltip caches, since both depend on the production. Pending
			// times are read from the pending record, which now carries the new production, so
			// StartTime is re-announced only then. End is announced in both cases.
			set
			{
				m_activity.Production = value;
				m_informationImages = null;
				ToolTip = null;
				if (m_newActivityInformation != null)
				{
					m_newActivityInformation.Production = value;
					OnPropertyChanged("StartTime");
				}
				OnPropertyChanged("End");
			}
		}

		[NotNull]
		public ts_DataLocation Stage
		{
			get { return m_activity.Stage; }
			// Raises no change notification, unlike Production and ActivityCategory.
			set
			{
				m_activity.Stage = value;
				if (m_newActivityInformation != null)
				{
					m_newActivityInformation.Stage = value;
				}
			}
		}

		public int LocationId
		{
			get { return m_activity.LocationId; }
			set { m_activity.LocationId = value; }
		}

		[NotNull]
		public ts_DataActivityType ActivityCategory
		{
			get
			{
				// A pending category wins only when the pending record actually has one. Otherwise
				// the activity's type is used.
				return (m_newActivityInformation != null) && m_newActivityInformation.ActivityType != null ? 
					m_newActivityInformation.ActivityType : m_activity.ActivityType;
			}
			set
			{
				// Also updates the pending record, so the getter keeps returning the new category.
				// Start and End are re-announced because they are read from that record.
				m_activity.ActivityType = value;
				if (m_newActivityInformation != null)
				{
					m_newActivityInformation.ActivityType = value;
					OnPropertyChanged("StartTime");
					OnPropertyChanged("End");
				}
			}
		}

		[CanBeNull]
		public ActivityDepartmentInformation DepartmentInformation
		{
			// Fetched from the service on first access and cached for the life of the model.
			// Without a department it stays null. If the service returns null, it is asked again
			// on the next access.
			get
			{
				if (m_activityDepartmentInformation == null && m_department != null)
				{
					m_activityDepartmentInformation = m_activityDepartmentInformationService.GetDepartmentInformation(m_activity, m_department);
				}
				return m_activityDepartmentInformation;
			}
			
		}
		
		public IActivityDepartmentInformationService ActivityDepartmentInformationService
		{
			get { return m_activityDepartmentInformationService; }
		}

		public ts_DataActivity Activity
		{
			get { return m_activity; }
		}

		/// <summary>
		/// Joins all casted scenes with ", ". Each entry holds the scene start (only when it
		/// differs from the activity start), the scene content, and a bracketed part with the
		/// basic-cast flag and the instruction notes, joined by ": ".
		/// </summary>
		public string CastedScenesString()
		{
			string result = string.Empty;
			foreach (ts_DataActivityScene actSZ in Activity.CastedScenes)
			{
				string sStart = null;
				var start = actSZ.Start;
				if (start != Activity.Start)
				{
					sStart = start.ToShortTimeString();
				}
				result = result.Add(sStart.AddWithSpace(actSZ.Content.ToString()).AddWithBrackets(actSZ.ScheduledBasicCastFlag?.ConvertToString().
						Add(actSZ.InstructionNotes, ": ")), ", ");
			}
			return result;
		}

		/// <summary>
		/// Only acts on an activity that is still new. While a pending record exists, the getters
		/// return its values, and these are copied into the activity. The data object's setters are
		/// used directly, so the pending record itself is kept. The category is written in every
		/// case.
		/// </summary>
		public void SetDefaultValuesInActivity()
		{
			if (!Activity.IsNew) return;

			if (IsNew)
			{
				Activity.StartTime = StartTime;
				Activity.EndTime = End;
				Activity.PrintStartTime = PrintStart;
				Activity.PrintEndTime = PrintEnd;
				Activity.Variant = Variant;
			}
			Activity.ActivityType = ActivityCategory;
		}

		public bool IsEmpty
		{
			get
			{
				// A note counts as empty only when it equals string.Empty. A null note makes the
				// activity non-empty.
				return Activity.ProductionId == 0 && Activity.Subscriptions.Count == 0
				       && Activity.ArtisticNote == string.Empty && Activity.TechnicalNote == string.Empty;
			}
		}

		public override string ToString()
		{
			// Date, start-end range, category short name and title, separated by spaces, followed
			// by the stage short name in brackets.
			return Date.ToShortDateString().AddWithSpace(StartTime.ToShortTimeString() + "-" + End.ToShortTimeString()).AddWithSpace(ActivityCategory.ShortName).AddWithSpace(Title).AddWithBrackets(Stage.ShortName);
		}

		public string TimetableOutwardDepartureInfo { get; set; }
		public string TimetableOutwardArrivalInfo { get; set; }
		public string TimetableReturnDepartureInfo { get; set; }
		public string TimetableReturnArrivalInfo { get; set; }
		public string CastInfo { get; set; }
		public string Orchestra { get; set; }
		public string Choir { get; set; }
		public string Ballet { get; set; }
		public string Extra { get; set; }
		public string LeadingTeam { get; set; }
		public int CastCount { get; set; }

		public ts_DataActivity ParentActivity
		{
			get { return m_activity.ParentActivity; }
			// The link icon depends on the parent, so the icon list is rebuilt.
			set
			{
				m_activity.ParentActivity = value;
				m_informationImages = null;
			}
		}

		public string Actors { get; set; }

		public ts_DataVariant Variant
		{
			get
			{
				return m_activity.Variant;
			}
			set
			{
				// Choosing a variant removes any parent link. This goes through ParentActivity, so
				// the icon cache is reset too.
				m_activity.Variant = value;
				if (ParentActivity != null)
				{
					ParentActivity = null;
				}
			}
		}

		public override int GetHashCode()
		{
			return m_activity.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var m = obj as ActivityModel;
			if (m == null) return false;
			return m_activity.Equals(m.m_activity);
		}
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Calls with a null or empty name are dropped, because an empty name would tell
			// listeners that every property changed.
			if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Settings for the day view, defaulting to thirty-minute intervals.
	/// </summary>
	public class DayViewSettings : ICloneable
	{
		public DayViewSettings()
		{
			Interval = TimeInterval.ThirtyMinutes;
		}

		[System.Xml.Serialization.XmlElement("Interval")]
		public TimeInterval Interval { get; set; }

		object ICloneable.Clone()
		{
			return Clone();
		}

		public DayViewSettings Clone()
		{
			// Deep copy by XML round trip. Only members that the XML serializer writes survive the
			// copy.
			return ts_Serialization.DeserializeFromXmlString<DayViewSettings>(ts_Serialization.SerializeToXmlString(this));
		}
	}

	[System.Xml.Serialization.XmlRootAttribute]
	public class GridViewSettings : ICloneable
	{
		public GridViewSettings()
		{
			// Defaults to letting the grid choose the row count per day.
			MinNumberOfRowsperDay = MinNumberOfRowsperDay.Automatic;
		}

		public MinNumberOfRowsperDay MinNumberOfRowsperDay { get; set; }

		public bool ShowHistoryIcons { get; set; }

		object ICloneable.Clone()
		{
			return Clone();
		}

		public GridViewSettings Clone()
		{
			// Copied the same way as DayViewSettings, through an XML round trip.
			return ts_Serialization.DeserializeFromXmlString<GridViewSettings>(ts_Serialization.SerializeToXmlString(this));
		}
	}

	/// <summary>
	/// One calendar date in the grid, together with per-day extras that are filled in from outside.
	/// Identity is the date alone.
	/// </summary>
	public class ScheduleGridDate
	{
		private DayInfo m_dayInfo;
		public ScheduleGridDate(Date date)
		{
			Date = date;
		}
		public int RowCountOfDay { get; set; }
		public Date Date { get; set; }

		public System.DateTime DateTime
		{ 
			get { return Date.ToDateTime(); }
		}

		public DayInfo DayInfo
		{
			get
			{
				// Cached on first read. Assigning Date afterwards keeps the day info of the
				// earlier date.
				return m_dayInfo ?? (m_dayInfo = ts_evt.BasicCache.GetCalenderDay(DateTime));
			}
		}

		[CanBeNull]
		public IDictionary<ts_DataDispoLayoutColumn, IList<Jalbeno.DataClasses.ProjectPlaning.ts_DataProjectTask>> TasksInColumns { get; set; }

		[CanBeNull]
		public ts_DataDayNote[] DayNotes { get; set; }

		public string[] PersStatusStrings { get; set; }

		[CanBeNull]
		public IList<InfoEntry>[] CollectivInfo { get; set; }

		[CanBeNull]
		public string BirthdayEntry { get; set; }

		public override int GetHashCode()
		{
			return Date.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var i = obj as ScheduleGridDate;
			if (i == null) return false;
			return Date.Equals(i.Date);
		}
	}

	public class InfoEntry
	{
		public InfoEntry(DateTime start, string text)
		{
			Start = start;
			Text = text;
		}

		public DateTime Start { get; set; }
		public string Text { get; set; }
	}

	/// <summary>
	/// One visual row of the grid, identified by its date and its row index within that day.
	/// </summary>
	public class ScheduleGridRow
	{
		public ScheduleGridDate Date { get; set; }
		public int RowOfTheDay { get; set; }

		public override int GetHashCode()
		{
			// XOR of both hashes. Equal rows hash equally, as Equals compares the same two parts.
			return Date.GetHashCode() ^ RowOfTheDay.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var i = obj as ScheduleGridRow;
			if (i == null) return false;
			return Date.Equals(i.Date) && RowOfTheDay.Equals(i.RowOfTheDay);
		}
	}

	/// <summary>
	/// Describes one activity column by name, caption, value type and a set of per-activity
	/// delegates that the grid invokes.
	/// </summary>
	public class ScheduleGridViewColumn
	{
		private Func<ActivityModel, object> m_getDisplayValue;

		public ScheduleGridViewColumn(string name, [LocalizationRequired] string caption, Func<ActivityModel, object> value, Type type, int defaultWidth, bool defaultVisible=true)
		{
			Name = name;
			Caption = caption;
			GetValue = value;
			Type = type;
			// Default colouring: performances use their category colours, and every other category
			// uses black on the empty colour.
			ForeColor = n => n.ActivityCategory.IsPerformance ? n.ActivityCategory.Colors.ForeColor : Color.Black;
			BackColor = n => n.ActivityCategory.IsPerformance ? n.ActivityCategory.Colors.BackColor : Color.Empty;
			FontStyle = model => System.Drawing.FontStyle.Regular;
			// By default no cell is editable. Callers replace AllowEdit to enable editing.
			AllowEdit = b => false;
			DefaultColumnSettings = new ColumnSetting(name) {IsVisible = defaultVisible, Width = defaultWidth};
		}
		public string Caption { get; }
		public string Name { get; }

		public Func<ActivityModel, object> GetDisplayValue
		{
			get
			{
				// Without a separate display function, the shown value is the edit value.
				return m_getDisplayValue ?? GetValue;
			}
			set
			{
				m_getDisplayValue = value;
			}
		}
		public Func<ActivityModel, IList<Image>> GetImages { get; set; }

		public Func<ActivityModel, object> GetValue { get; set; }

		public Action<ActivityModel, object> SetValue { get; set; }

		public Action<ActivityModel, Keys> ShortCutFunction { get; set; }

		[NotNull]
		public Func<ActivityModel, bool> AllowEdit { get; set; }

		public ActivityFilter.PreLoading ActivityPreloadingFlags;

		[NotNull]
		public ColumnSetting DefaultColumnSettings { get; set; }

		public Type Type { get; }
		public object Settings { get; set; }

		public string Format { get; set; }

		[CanBeNull]
		public LookupSettings LookupSettings { get; set; }

		public bool AllowText { get; set; }

		public Func<ActivityModel, Color> ForeColor { get; set; }

		public Func<ActivityModel, Color> BackColor { get; set; }

		public Func<ActivityModel, FontStyle> FontStyle { get; set; }

		public Action<Dictionary<int, ActivityModel>, IEnumerable<object>> LoadRelatedData { get; set; }

		public Action<ActivityModel> ButtonAction { get; set; }

		/// <summary>
		/// Enums without a format use their localized text. Anything IFormattable, including enums
		/// once a Format is set, is formatted with Format and the provider. For example, a double
		/// with Format "0.00" goes through that branch. Null gives an empty string.
		/// </summary>
		public string FormatValue([CanBeNull] object value, IFormatProvider formatProvider = null)
		{
			if (value is Enum && string.IsNullOrEmpty(Format))
			{
				return ((Enum) value).ConvertToString();
			}
			IFormattable fValue = value as IFormattable;
			if (fValue != null)
			{
				return fValue.ToString(Format, formatProvider);
			}
			return value?.ToString() ?? string.Empty;
		} 
	}

	/// <summary>
	/// Editor lookup configuration. The two constructors accept list-source delegates of different
	/// shapes and store them as object, so readers of EditorListSource must check which delegate
	/// type they received.
	/// </summary>
	public class LookupSettings
	{
		public LookupSettings([NotNull] LookupListColumn[] listColumns, [NotNull] Func<ActivityModel, ts_DataDispoLayoutColumn, IList> editorListSource)
		{
			ListColumns = listColumns;
			EditorListSource = editorListSource;
		}

		public LookupSettings([NotNull] LookupListColumn[] listColumns, [NotNull] Func<ActivityModel, ts_DataDispoLayoutColumn, bool, IList> editorListSource)
		{
			ListColumns = listColumns;
			EditorListSource = editorListSource;
		}

		public DynamicMode DynamicMode { get; set; }

		public string ShowFilterToolTiptext { get; set; }
		public string ShowAllToolTiptext { get; set; }
		public string ShowFilterCaption { get; set; }
		public string ShowAllCaption { get; set; }
		public string ListValueMember { get; set; }
		public LookupListColumn[] ListColumns { get; set; }

		public object EditorListSource { get; set; }

		public bool LoadEditorListSourceByActivity { get; set; }
	}

	public class LookupListColumn
	{
		public LookupListColumn(string name, int width)
		{
			Name = name; Width = width;
		}

		public string Name { get; set; }
		public int Width { get; set; }
	}

	/// <summary>
	/// A column whose cells depend only on the grid date, not on an activity, and which reads its
	/// values through GetValue.
	/// </summary>
	public class FixedScheduleGridViewColumn
	{
		public FixedScheduleGridViewColumn([NotNull] string name, [NotNull][LocalizationRequired] string typeCaption, [NotNull][LocalizationRequired] string caption, [NotNull] Func<ScheduleGridDate, string> value, [NotNull] Func<bool> allowEdit,
			[NotNull] ConfigurableColumnSetting defaultColumnSettings)
		{
			Name = name;
			AllowEdit = allowEdit;
			Caption = caption;
			GetValue = value;
			TypeCaption = typeCaption;
			DefaultColumnSettings = defaultColumnSettings;
		}

		[NotNull]
		public Func<bool> AllowEdit { get; set; }

		public string Name { get; private set; }

		[NotNull]
		public string Caption { get; private set; }

		public string TypeCaption { get; private set; }

		[NotNull]
		public Func<ScheduleGridDate, string> GetValue { get; private set; }

		public Action<IList<ScheduleGridDate>, IList<FixedScheduleGridViewColumn>> LoadRelatedData { get; set; }

		public Action<ScheduleGridDate, object> SetValue { get; set; }

		[NotNull]
		public ConfigurableColumnSetting DefaultColumnSettings { get; set; }
	}
}
