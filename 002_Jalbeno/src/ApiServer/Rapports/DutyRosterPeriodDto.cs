/*
 * Plain data for one duty roster period: its id, week of year, and start and end dates.
 */
using System;

namespace Jalbeno.ApiServer.Rapports;

public class DutyRosterPeriodDto
{
  public int WeekOfYear { get; set; }
  public int DutyRosterPeriodId { get; set; }
  public DateOnly StartDate { get; set; }
  public DateOnly EndDate { get; set; }
}
