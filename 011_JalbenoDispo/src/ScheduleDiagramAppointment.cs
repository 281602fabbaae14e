using System;
using System.ComponentModel;
using System.Drawing;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo
{
	/// <summary>
	/// One bar or span in the schedule diagram. Start and End keep only the date part, so every
	/// appointment covers whole days.
	/// </summary>
	public class ScheduleDiagramAppointment : IAppointment, IFormattable, INotifyPropertyChanged
	{
		#region Properties

		private DateTime m_start;
		private DateTime m_end;

		public ScheduleDiagramAppointment()
		{
		}
		

		public bool IsSpan { get; set; }

		public string ToolTipHeader { get; set; }

		public string ToolTipText { get; set; }

		public VAlign TextVAlign { get; set; }

		public HAlign TextHAlign { get; set; }

		public DateTime Start
		{
			// Any time of day is dropped on set, so a value of 14:30 on the 3rd reads back as
			// midnight on the 3rd.
			get { return m_start.Date; }
			set { m_start = value.Date; }
		}

		public DateTime End
		{
			get { return m_end.Date; }
			set { m_end = value.Date; }
		}
		#endregion

		/// <summary>
		/// Both format arguments are ignored; the subject is the only text this type formats to.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return AppointmentSubject;
		}

		#region IAppointment

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public Framework.Tools.Zeitraum Period => new Framework.Tools.Zeitraum(Start, End);

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public string AppointmentSubject { get; set; }

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public string Category { get; set; }

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public eAppStatus AppStatus { get; set; }

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public string Location { get; set; }

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public string Key { get; set; }

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public BackAndForeColor Colors { get; set; }

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public bool Highlight { get; set; }

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public bool AllDay => false;

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public Image AppointmentImage => null;

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public Font Font { get; set; }

		/// <summary>
		/// <see cref="IAppointment"/>.
		/// </summary>
		public int ResourceId { get => -1; set { } }
		#endregion

		/// <summary>
		/// Raised only through OnPropertyChanged, and no setter shown here calls it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
