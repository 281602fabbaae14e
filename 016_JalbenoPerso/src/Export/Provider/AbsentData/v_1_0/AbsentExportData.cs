/*
 * Carries one CSV row of the absence export: the person, the absence status, the entry's date span
 * and its day count.
 */
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.Provider.AbsentData.v_1_0
{
   class AbsentExportData
   {
      public ts_DataPerson Person { get; set; }
      public IAbsentStatus AbsentStatus { get; set; }
      public Zeitraum Period { get; set; }
      public double NumDays { get; set; }
   }
}
