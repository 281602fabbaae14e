/*
 * An export provider that yields non-null calendar events for a non-null settings object and an
 * optional user, and reports whether it is personal, its settings type and default settings.
 */
using System.Collections.Generic;
using Jalbeno.Core.Calendar;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.WebCalendar {
  public interface IWebCalendarDataProvider : IExportProvider {
    [NotNull]
    [ItemNotNull]
    IEnumerable<ICalendarEventData> GetCalendarEventIterator([NotNull] object settings, [CanBeNull] ts_DataUser user);

    bool IsPersonal { get; }

    object CreateDefaultSettings();

    System.Type SettingsType { get; }
  }
}
