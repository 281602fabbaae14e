/*
 * Bundles a work shift with department day notes, both fixed at construction, plus a settable
 * qualification list that stays null until assigned.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Core.FieldConverter
{
  public class WorkShiftData
  {
    public WorkShiftData( WorkShift shift, string departmentDayNotes )
    {
      Shift = shift;
      DepartmentDayNotes = departmentDayNotes;
    }


    public string DepartmentDayNotes { get; }

    public WorkShift Shift
    {
      get;
    }

    public List<ts_DataBasicCast> Qualifications { get; set; }
  }
}
