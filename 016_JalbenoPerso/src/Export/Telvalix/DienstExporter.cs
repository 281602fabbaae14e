/*
 * Builds a fixed-width duty export file from two duty rosters over the export period and
 * departments. The roster type in m_arbeitsplan supplies the days that are exported, while the one
 * in m_sollplan only supplies start times for absences. ExportToFile calls LoadData, resets the
 * set of skipped persons, then lazily enumerates FetchDataEntry. That method creates a fresh error
 * log and yields one record per shift slot holding working time or an absence. Records with a
 * shift flag are written as lines, and the rest are reported in ErrorLog, which exists only once
 * an export has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Export.Telvalix
{
   public partial class DienstExporter
   {
      private readonly Zeitraum m_exportPeriode;
      private readonly ts_DataDepartment[] m_abteilungen;
      private readonly ts_DataRosterType m_arbeitsplan;
      private readonly ts_DataRosterType m_sollplan;
      /// <summary>
      /// Absences whose shift type books to this account are flagged with "-" instead of the type's
      /// export name.
      /// </summary>
      private readonly ts_DataTimeAccount m_freikonto;
      private IList<DutyDay> m_dpeIstDaten;
      private IList<DutyDay> m_dpeSollDaten;
      private StringBuilder m_errorLog;

      public event ExportProgressEventHandler ExportProgressChanged;
      /// <summary>
      /// Multi-shift variant. restAzMitPause enters as the sum of all timed shift lengths of the
      /// day, and its surplus over the day's WorkingMinutes (held in pausenzeit) becomes a break on
      /// the first shift that can take it. After that, restAzMitPause is set to WorkingMinutes, so
      /// later shifts see no surplus. Example: shifts 08:00-12:00 and 13:00-17:00 with
      /// WorkingMinutes 450 give the first shift a break 08:01-08:31, Pausenzeit 30 and Arbeitszeit
      /// 210; the second gets no break and Arbeitszeit 240.
      /// </summary>
      private static void FetchAzSchichtGt(DutyDay dpe, ts_Schicht schicht, ref DienstDatensatz data, bool addRest, ref int restAzMitPause)
      {
         var period = dpe.GetWorkShift(schicht).Period.Value;
         data.BeginnArbeit = period.Start;
         data.EndeArbeit = period.End;
         data.Schichtkennzeichen = "DPL";
         var azOhnePause = Convert.ToInt32(period.GetTimeSpan().TotalMinutes);

         var pausenzeit = dpe.WorkingMinutes;
         var restAz = restAzMitPause - pausenzeit;

         if (pausenzeit > 0 && restAz > 0)
         {
            data.BeginnPause = data.BeginnArbeit.Value.AddMinutes(1);
            data.EndePause = data.BeginnPause.Value.AddMinutes(restAz);
            data.Pausenzeit = restAz;
            data.Arbeitszeit = azOhnePause - restAz;
            restAzMitPause = pausenzeit;
         }
         else
         {
            data.BeginnPause = null;
            data.EndePause = null;
            data.Pausenzeit = 0;
            // With no working minutes the shift is exported with zero time. Otherwise, when
            // addRest is set, a negative surplus (shifts shorter than WorkingMinutes) is added to
            // this shift; for example, restAz of -20 raises 240 to 260.
            if (pausenzeit == 0)
            {
               data.Arbeitszeit = 0;
            }
            else
            {
               data.Arbeitszeit = azOhnePause;
               if (addRest)
               {
                  data.Arbeitszeit += -1 * restAz;
               }
            }
         }
      }

      /// <summary>
      /// Single-shift variant: Arbeitszeit is always the day's WorkingMinutes, and any excess of
      /// the shift length over it is shown as a break starting one minute after work begins.
      /// Example: 08:00-16:30 (510 minutes) with WorkingMinutes 480 gives break 08:01-08:31 and
      /// Pausenzeit 30. With no excess the break fields stay null.
      /// </summary>
      private static void FetchAzSchicht(DutyDay dpe, ts_Schicht schicht, ref DienstDatensatz data)
      {
         var period = dpe.GetWorkShift(schicht).Period.Value;
         data.BeginnArbeit = period.Start;
         data.EndeArbeit = period.End;
         data.Schichtkennzeichen = "DPL";
         var azOhnePause = Convert.ToInt32(period.GetTimeSpan().TotalMinutes);
         var pausenzeit = dpe.WorkingMinutes;
         var az = azOhnePause - pausenzeit;
         if (pausenzeit > 0 && az > 0)
         {
            data.BeginnPause = data.BeginnArbeit.Value.AddMinutes(1);
            data.EndePause = data.BeginnPause.Value.AddMinutes(az);
            data.Pausenzeit = az;
         }
         else
         {
            data.BeginnPause = null;
            data.EndePause = null;
            data.Pausenzeit = null;
         }
         data.Arbeitszeit = pausenzeit;
      }

      public StringBuilder ErrorLog => m_errorLog;
      /// <summary>
      /// Every call reloads both rosters and clears the skipped persons. Lines are written while
      /// records are produced, so an exception midway leaves a partial file.
      /// </summary>
      public void ExportToFile(string fileName)
      {
         LoadData();
         m_badPersonIds = new HashSet<int>();
         using (var fileWriter = new StreamWriter(fileName, false, Encoding.Default))
         {
            foreach (var entry in FetchDataEntry())
            {
               // Working-time records always carry DPL, so only an absence whose type has an empty
               // export name lands in the error log, together with its line and description.
               if (!string.IsNullOrEmpty(entry.Schichtkennzeichen))
               {
                  fileWriter.WriteLine(entry.ToString());
               }
               else
               {
                  m_errorLog.AppendLine(string.Format(Resources.DienstExporter_ExportToFile_ShiftError,entry.ToString().AddWithBrackets(entry.Description)));
                  m_errorLog.AppendLine();
               }
            }
         }
      }
      /// <summary>
      /// Both rosters use the same period and departments and differ only in roster type; their
      /// duty days are materialized into lists.
      /// </summary>
      private void LoadData()
      {
         var dpe1 = new ts_DataDutyRoster_C(ts_evt.aktConnection, new DienstplanFilter(m_exportPeriode)
         {
            DutyRosterType = m_arbeitsplan,
            Departments = m_abteilungen
         });
         m_dpeIstDaten = dpe1.GetDutyDays().ToList();
         var dpe2 = new ts_DataDutyRoster_C(ts_evt.aktConnection, new DienstplanFilter(m_exportPeriode)
         {
            DutyRosterType = m_sollplan,
            Departments = m_abteilungen
         });
         m_dpeSollDaten = dpe2.GetDutyDays().ToList();
      }

      /// <summary>
      /// Working time takes precedence over absence; a slot that is neither returns false and
      /// yields no record.
      /// </summary>
      private bool FetchSchichtData(DutyDay dpe, ts_Schicht schicht, ref DienstDatensatz data)
      {
         var wTyp = dpe.GetWorkShift(schicht);
         if (wTyp.IsWorkingTime)
         {
            FetchAzSchicht(dpe, schicht, ref data);
            return true;
         }
         if (wTyp.IsAbsenceType)
         {
            FetchAztSchichtData(dpe, schicht, ref data);
            return true;
         }
         return false;
      }

      private bool FetchSchichtDataGt(DutyDay dpe, ts_Schicht schicht, ref DienstDatensatz data, bool addRest,
         ref int restAz)
      {
         var wTyp = dpe.GetWorkShift(schicht);
         if (wTyp.IsWorkingTime)
         {
            FetchAzSchichtGt(dpe, schicht, ref data, addRest, ref restAz);
            return true;
         }
         if (wTyp.IsAbsenceType)
         {
            FetchAztSchichtData(dpe, schicht, ref data);
            return true;
         }
         return false;
      }

      /// <summary>
      /// Exports an absence with its minutes, type name and flag. When it has minutes, the start
      /// comes from the same slot on the same date and contract in the target roster if that slot
      /// is working time; otherwise it is 07:00 of year 1, and only the time is printed. The end is
      /// start plus minutes. With zero minutes both times stay null and print as 00:00.
      /// </summary>
      private void FetchAztSchichtData(DutyDay dpe, ts_Schicht schicht, ref DienstDatensatz data)
      {
         var azTyp = dpe.GetWorkShift(schicht).ShiftType;

         data.Arbeitszeit = dpe.GetWorkShift(schicht).WorkingMinutes;
         data.Tag = azTyp.Name;
         if (azTyp.TimeAccount == m_freikonto)
         {
            data.Schichtkennzeichen = "-";
         }
         else
         {
            data.Schichtkennzeichen = azTyp.ExportName;
         }
         if (data.Arbeitszeit > 0)
         {
            var dpeDay = dpe.Date.Date;
            var sollEntry = m_dpeSollDaten.FirstOrDefault(e => e.Date.Date.Equals(dpeDay) && e.ContractId == dpe.ContractId);
            if (sollEntry != null && sollEntry.GetWorkShift(schicht).IsWorkingTime)
            {
               data.BeginnArbeit = sollEntry.GetWorkShift(schicht).Period.Value.Start;
            }
            else
            {
               data.BeginnArbeit = new DateTime(1, 1, 1, 7, 0, 0);
            }
            data.EndeArbeit = data.BeginnArbeit.Value.AddMinutes(data.Arbeitszeit);
         }
      }

      private struct PersonInfo
      {
         public int ContractNr { get; set; }
         public int? PersonId { get; set; }
      }
      /// <summary>
      /// Holds person ids whose personnel number is not an integer; other contracts of the same
      /// person are then skipped without logging again.
      /// </summary>
      private HashSet<int> m_badPersonIds;

      /// <summary>
      /// Duty days are grouped by contract in first-seen order. Because this is an iterator, the
      /// error log is only created once enumeration starts.
      /// </summary>
      private IEnumerable<DienstDatensatz> FetchDataEntry()
      {
         m_errorLog = new StringBuilder(256);
         var person = new PersonInfo();
         var schichten = new[] { ts_Schicht.Schicht1, ts_Schicht.Schicht2, ts_Schicht.Schicht3 };
         var numTotal = m_dpeIstDaten.Count;
         var numSoFar = 0;
         foreach (var contractDays in m_dpeIstDaten.GroupBy(n => n.ContractId))
         {
            var contract = contractDays.First().Contract;
            var personId = contract.Person.PersonId;
            if (m_badPersonIds.Contains(personId))
            {
               continue;
            }
            person.ContractNr = contractDays.Key;
            int no;
            // The personnel number must parse as an int because it is printed as eight zero-padded
            // digits; a failure logs the person's name and the message once.
            if (!int.TryParse(contract.Person.PersonnelNo, out no))
            {
               m_errorLog.AppendLine(contract.PersonName);
               m_errorLog.AppendLine(Resources.DienstExporter_InvalidPersonellNumber);
               m_errorLog.AppendLine();
               person.PersonId = null;
               m_badPersonIds.Add(personId);
            }
            else
            {
               person.PersonId = no;
            }
            if (!person.PersonId.HasValue)
            {
               continue;
            }
            foreach (var dpe in contractDays)
            {
               // Progress counts processed days over all loaded days, and days of skipped
               // contracts are never counted; for example, day 50 of 200 reports 25. With no days
               // the loop never runs, so only the final 100 is reported.
               var percent = ++numSoFar*100/numTotal;
               OnExportProgressChanged(null, percent);
               // With several shifts, azMitPause starts as the sum of the timed shift lengths and
               // is passed by ref, so the break surplus is handed out once across the slots.
               if (dpe.CountWorkShifts > 1)
               {
                  var azMitPause = 0;
                  var numAzSchichten = 0;
                  foreach (var wt in dpe.WorkShifts)
                  {
                     if (wt.Period != null)
                     {
                        azMitPause += Convert.ToInt32(wt.Period.Value.GetTimeSpan().TotalMinutes);
                        numAzSchichten++;
                     }
                  }
                  foreach (var schicht in schichten)
                  {
                     var data = new DienstDatensatz { Personalnummer = person.PersonId.Value, Date = dpe.Date };
                     // addRest is true only at the slot where the counter equals 1. The counter
                     // starts at the number of timed shifts and drops by one after each of the
                     // three slots, so with timed shifts in slots 1 and 2 that is slot 2.
                     var res = FetchSchichtDataGt(dpe, schicht, ref data, numAzSchichten == 1, ref azMitPause);
                     if (res)
                     {
                        yield return data;
                     }
                     numAzSchichten--;
                  }
               }
               else
               {
                  foreach (var schicht in schichten)
                  {
                     var data = new DienstDatensatz { Personalnummer = person.PersonId.Value, Date = dpe.Date };
                     var res = FetchSchichtData(dpe, schicht, ref data);
                     if (!res)
                     {
                        continue;
                     }
                     yield return data;
                  }
               }
            }
         }
         OnExportProgressChanged(null, 100);
      }
      private void OnExportProgressChanged(string text, int percent)
      {
         ExportProgressChanged?.Invoke(text, percent);
      }
   }
}
