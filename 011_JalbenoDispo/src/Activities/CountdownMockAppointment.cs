/*
 * Wraps an activity as a calendar appointment for the countdown views, taking a snapshot of its
 * subject, status, colours, times, key, stage and lock flag at construction. Start and End stay
 * settable on the wrapper. The creation and change dates, id, all-day flag and image are read from
 * the underlying activity on each access. With a dispo layout, ResourceId maps the activity to its
 * layout column id, and the factory methods build one wrapper per activity in a list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Jalbeno.Core.Forms.CalendarView;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Layout;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Activities
{
  public class CountdownMockAppointment : IAppointment, IAppointmentStatusBarAppearance
  {
    /// <summary>
    /// Null when the single-argument constructor is used; ResourceId reads it.
    /// </summary>
    private readonly ts_DataDispoLayout m_layout;

    /// <summary>
    /// ResourceId dereferences m_layout, so it needs the constructor that takes a layout.
    /// </summary>
    public CountdownMockAppointment(ts_DataActivity activity)
    {
      AppointmentSubject = activity.AppointmentSubject;
      AppStatus = activity.AppStatus;
      Colors = activity.Colors;
      End = activity.End;
      Highlight = activity.Highlight;
      Key = activity.Key;
      Start = activity.Start;
      Stage = activity.Stage;
      Locked = activity.Locked;
      Activity = activity;
    }

    public CountdownMockAppointment(ts_DataActivity activity, ts_DataDispoLayout layout)
    {
      m_layout = layout;
      AppointmentSubject = activity.AppointmentSubject;
      AppStatus = activity.AppStatus;
      Colors = activity.Colors;
      End = activity.End;
      Highlight = activity.Highlight;
      Key = activity.Key;
      Start = activity.Start;
      Stage = activity.Stage;
      Locked = activity.Locked;
      Activity = activity;
    }

    /// <summary>
    /// Read live, unlike the copied fields, so these reflect later changes to the activity.
    /// </summary>
    DateTime IAppointment.CreatedOn => Activity.CreateAt;

    DateTime IAppointment.LastChangedOn => Activity.LastModified;

    int IAppointment.Id => Activity.ActivityId;

    /// <inheritdoc />
    public DateTime Start { get; set; }

    /// <inheritdoc />
    public DateTime End { get; set; }

    /// <inheritdoc />
    public Zeitraum Period => new Zeitraum(Start, End);

    /// <inheritdoc />
    public string AppointmentSubject { get; private set; }

    /// <inheritdoc />
    public string Description => string.Empty;

    /// <inheritdoc />
    public string Location => Stage.Name;

    /// <inheritdoc />
    public string Category => string.Empty;

    /// <inheritdoc />
    public eAppStatus AppStatus { get; private set; }

    /// <inheritdoc />
    public string Key { get; private set; }

    /// <inheritdoc />
    public BackAndForeColor Colors { get; private set; }

    /// <inheritdoc />
    public bool Highlight { get; private set; }

    /// <inheritdoc />
    public bool AllDay => Activity.AllDay;

    /// <inheritdoc />
    public Image AppointmentImage => Activity.AppointmentImage;

    /// <inheritdoc />
    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged(string propertyName)
    {
      var handler = PropertyChanged;
      handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <inheritdoc />
    public string ToString(string format, IFormatProvider formatProvider)
    {
      // Format and provider are ignored, and the subject is returned as it is.
      return AppointmentSubject;
    }

    /// <summary>
    /// The status bar colours are stored only on the wrapper, start unset, and are not taken from
    /// the activity.
    /// </summary>
    bool IAppointmentStatusBarAppearance.OverwriteDefault { get; set; }

    Color IAppointmentStatusBarAppearance.BackgroundColor { get; set; }

    Color IAppointmentStatusBarAppearance.ForegroundColor { get; set; }

    Color IAppointmentStatusBarAppearance.BorderColor { get; set; }

    /// <inheritdoc cref="ts_DataActivity.Locked"/>
    public bool Locked { get; private set; }

    /// <inheritdoc cref="ts_DataActivity.Stage"/>
    public ts_DataLocation Stage { get; private set; }

    /// <inheritdoc cref="ts_DataActivity"/>
    public ts_DataActivity Activity { get; private set; }

    /// <inheritdoc />
    public int ResourceId
    {
      get
      {
        // Returns -1 when the layout has no column for the activity; the setter discards any
        // value, so the resource cannot be changed through the wrapper.
        var column = m_layout.GetColumnFromActivity(Activity);
        return column == null ? -1 : column.DispoLayoutColumnId;
      }
      set { }
    }

    public static IEnumerable<IAppointment> CreateMockAppointments(IEnumerable<ts_DataActivity> activities)
    {
      // ToList creates the wrappers at once, so repeated enumeration returns the same instances,
      // holding the activity values from the time of this call.
      return activities.Select(act => new CountdownMockAppointment(act)).ToList();
    }

    public static IEnumerable<IAppointment> CreateMockAppointments(IEnumerable<ts_DataActivity> activities, ts_DataDispoLayout layout)
    {
      return activities.Select(act => new CountdownMockAppointment(act, layout)).ToList();
    }
  }
}
