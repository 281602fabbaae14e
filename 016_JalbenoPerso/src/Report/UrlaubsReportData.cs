/*
 * Builds the data for an absence list report: for each contract it collects absence blocks,
 * per-account totals and, if enabled, vacation-claim figures. FetchData loads duty days for
 * duty-module contracts and person statuses for all other contracts. It then groups the contracts
 * by department and fills one Person per contract. FetchEintraege merges consecutive duty days
 * with the same absences into Eintrag blocks, while each status record becomes one Eintrag. The
 * set of evaluated time accounts starts as the Urlaub-formula accounts and is replaced whenever
 * Settings is assigned, so settings must be set before FetchData to take effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Print;

namespace Jalbeno.Perso.Report
{
  /// <summary>
  /// Datenbereitstellung für den Abwesenheitsliste-Report
  /// </summary>
  public class UrlaubsReportData
  {
    /// <summary>
    /// Accounts the report evaluates, used as a load filter and by IstKandidat; initially every
    /// master account with the Urlaub formula, replaced by the Settings setter.
    /// </summary>
    HashSet<ts_DataTimeAccount> m_timeAccounts;
    /// <summary>
    /// Subset of m_timeAccounts with the Urlaub, ManuellerUrlaub, Restanspruch or Sonderurlaub
    /// formula, rebuilt by each call of the second FetchData overload; FetchSumDetails reads it,
    /// and it stays null until that overload has run.
    /// </summary>
    IList<ts_DataTimeAccount> m_accountsWithDetails;
    private readonly ts_DataRosterType m_arbeitsplan;
    /// <summary>
    /// One day, compared with the difference of two dates to decide whether a duty day directly
    /// follows the last day of the current block.
    /// </summary>
    private readonly TimeSpan m_oneDay;
    private readonly IShiftService m_shiftService;
    private UrlaubReportSettings m_settings;

    public UrlaubsReportData(IShiftService shiftService)
    {
      m_shiftService = shiftService;
      m_arbeitsplan = ts_DataRosterType_C.GetArbeitsplan();

      m_oneDay = TimeSpan.FromDays(1);

      m_timeAccounts = new HashSet<ts_DataTimeAccount>();
      m_timeAccounts.AddRange(ts_evt.DataCache.GetMasterDataList<ts_DataTimeAccount_C, ts_DataTimeAccount>().Where(n => n.Formula == ts_DataTimeAccount.eFormula.Urlaub));
    }

    public UrlaubReportSettings Settings
    {
      get { return m_settings; }
      set
      {
        m_settings = value;
        // Replaces the account set chosen in the constructor; a null value leaves m_timeAccounts
        // null as well.
        m_timeAccounts = value?.TimeAccounts.ToHashSet();
      }
    }

    public HashSet<ts_DataTimeAccount> TimeAccounts { get { return m_timeAccounts; } }


    /// <summary>
    /// Liefert für ein Personenobjekt all seine Summen
    /// </summary>
    private void FetchSumDetails(Person person, DienstplanSummenListe sum)
    {
      foreach (ts_DataTimeAccount account in m_accountsWithDetails)
      {
        AddDetail(person, sum, account);
      }
    }

    private static void AddDetail(Person person, DienstplanSummenListe sum, ts_DataTimeAccount account)
    {
      SumItem sumdetail = sum.GetSum(person.Vetrag, account);

      // Korrektur combines the manual correction with transfers from other accounts, and Rest is
      // the list's final sum for this contract and account.
      person.Urlaubsanspruch.Add(new Urlaubsanspruch
      {
        Account = account,
        Jahressoll = sumdetail.TimeAccountSum.Annual,
        Genommen = sumdetail.ValueFromDispo,
        Korrektur = sumdetail.TimeAccountSum.Correction + sumdetail.TimeAccountSum.ValueFromOtherAccount,
        Vorjahr = sumdetail.TimeAccountSum.Forward,
        Rest = sumdetail.Sum,
        Period = sumdetail.Period
      });
    }

    /// <summary>
    /// Sucht alle Abwesenheiten für eine Person aus der Datenbank
    /// </summary>
    private void FetchDispoStatusEintraege(Person person, IEnumerable<ts_DataPersStatus> status)
    {
      // Alle Stati ohne Kontozuordnung fliegen raus
      foreach (ts_DataPersStatus status2 in status.Where(n => n.PersonId == person.Vetrag.PersonId && n.StatusTyp.TimeAccount != null).OrderBy(n => n.Start))
      {
        // Each status is counted with its Days value as one entry of its own, unlike duty days,
        // which are merged into blocks.
        double anzahl = status2.Days;

        person.Eintraege.Add(new Eintrag
        {
          Aztyp1 = status2.StatusTyp,
          Von = status2.StartDate,
          Bis = status2.EndDate,
          Anzahl1 = anzahl
        });
        person.Summen.AddAnzahl(status2.StatusTyp.TimeAccount, anzahl);
      }
    }

    /// <summary>
    /// Sucht alle Dienstplaneinträge der Person, die für den Urlaubsreport wichtig sind
    /// </summary>
    private void FetchEintraege(Person person, IEnumerable<DutyDay> dpeDAL, bool useBrokenCountAlgorithm)
    {
      // Finde die Umlaub Abwesenheiten (zu zählen)
      ts_DataTimeAccount urlaub = ts_evt.BasicCache.GetTimeAccountByFormula(ts_DataTimeAccount.eFormula.Jahresurlaub);
      // Jahresurlaub is the target account of the block logic; in broken count mode, blocks whose
      // first absence books elsewhere are counted by calendar span instead.
      FetchEintraege(person, dpeDAL, urlaub, useBrokenCountAlgorithm);
    }

    private static bool GleicherDienst([CanBeNull] DutyDay eintrag1, DutyDay eintrag2)
    {
      if (eintrag1 == null)
        return false;
      
      // Only absence shifts are compared, as sets, so their order and duplicates don't matter; two
      // days without any absence count as equal. The caller passes the block's first day, not the
      // previous day.
      HashSet<ts_DataAZTypen> dienste1 = eintrag1.WorkShifts.Where(ws => ws.IsAbsenceType).Select(ws => ws.ShiftType).ToHashSet();
      HashSet<ts_DataAZTypen> dienste2 = eintrag2.WorkShifts.Where(ws => ws.IsAbsenceType).Select(ws => ws.ShiftType).ToHashSet();

      return dienste1.SetEquals(dienste2);
    }

    public void FetchEintraege(Person person, IEnumerable<DutyDay> dpeDAL, ts_DataTimeAccount targetAccount, bool useBrokenCountAlgorithm)
    {
      //Liste der relevanten Einträge, die der Person zugeordnet ist
      List<DutyDay> dpeList = dpeDAL.Where(n => n.ContractId == person.Vetrag.ContractId).OrderBy(n => n.Date).ToList();
      if (dpeList.Count == 0)
        return;

      // Merke des letzten Eintrags
      DutyDay dpeLast = null;
      // The initial value is never compared: the adjacency test also needs an open block, and a
      // block only exists after lastDate has been set.
      DateTime lastDate = DateTime.Now;
      Eintrag eintrag = null;
      // Loop state: eintrag is the open block, dpeLast is its first day (set and cleared together
      // with eintrag), and lastDate is the latest day that kept the block alive, bridge days
      // included.
      foreach (var eintrag1 in dpeList)
      {
        if (eintrag1 == null)
          continue;

        // A day continues the block only if it is exactly one calendar day after lastDate, e.g.
        // lastDate on the 3rd and the day on the 4th; a gap or a second record on the same date
        // falls through and ends the block.
        if (eintrag != null && eintrag1.Date.Date.Subtract(lastDate) == m_oneDay)
        {
          //Gleicher Dienst ODER Samstag/Sonntag
          if (GleicherDienst(eintrag1, dpeLast))
          {
            // Res-Tage sind das, wo die Schichten Arbeitszeit auf den beiden Schienen 1 und 2 unterbrechen
            // z.B. Urlaub unten und X oben sind dann beide Res-Tage, da X-Tage ja aus einem Resttag generiert werden.
            eintrag1.GetWorkShift(ts_Schicht.S1);
            eintrag1.GetWorkShift(ts_Schicht.S2); // auch schienen 2 holen, wegen D048

            // Both modes add the day's absence amounts to the block: broken mode needs the target
            // account on the day, the other mode needs any working-time type.
            if (useBrokenCountAlgorithm)
            {
              if (eintrag1.ContainsTimeAccount(targetAccount, true))
              {
                BerechneKontosummen(eintrag, person.Summen, eintrag1);
              }
            }
            else if (eintrag1.HasArbeitszeitTypen())
            {
              BerechneKontosummen(eintrag, person.Summen, eintrag1);
            }

            // Bis and lastDate move together, so the block's end follows this day.
            eintrag.Bis = lastDate = eintrag1.Date.Date; // wird neuer letzter
            continue;
          }
          else if (IstBrueckentag(eintrag1))
          {
            // Brückentage sind ignorable, d.h sollen die Folge der 
            // Urlaubseinträge (blockweise) nicht unterbrechen
            lastDate = eintrag1.Date.Date; // wird neuer letzter
            // Bridge days advance lastDate but not Bis, so a later matching day can still continue
            // the block while the entry's end stays on the last real absence day.
            continue;
          }
        }

        //Neue Anzahl aus den gemerkten Daten berechnen
        if (IstKandidat(eintrag1))
        {
          // Closes the previous block in broken mode: if its first absence isn't on the target
          // account, Anzahl1 is replaced by the inclusive calendar span and added to the totals.
          // For example, Von on the 3rd and Bis on the 7th give 5, inner bridge days included.
          if (useBrokenCountAlgorithm)
          {
            if (eintrag?.Aztyp1 != null && eintrag.Aztyp1.TimeAccount != targetAccount)
            {
              double anzahl = (eintrag.Bis - eintrag.Von).TotalDays + 1;
              eintrag.Anzahl1 = anzahl;
              person.Summen.AddAnzahl(eintrag.Aztyp1.TimeAccount, anzahl);
            }
          }

          dpeLast = eintrag1;
          // The new block takes the absence types of the shift rails S1 to S3 with zero counts;
          // later days of the block add to it through Eintrag.AddAnzahl.
          eintrag = new Eintrag()
          {
            Von = dpeLast.Date,
            Bis = dpeLast.Date,
            Aztyp1 = dpeLast.GetWorkShift(ts_Schicht.S1).AbsentShift,
            Aztyp2 = dpeLast.GetWorkShift(ts_Schicht.S2).AbsentShift,
            Aztyp3 = dpeLast.GetWorkShift(ts_Schicht.S3).AbsentShift,
            Anzahl1 = 0,
            Anzahl2 = 0,
            Anzahl3 = 0
          };

          person.Eintraege.Add(eintrag);
          lastDate = eintrag1.Date.Date; // wird neuer letzter

          // The first day is counted at once; in broken mode, that happens only when one of its
          // absence types books to the target account.
          if (useBrokenCountAlgorithm)
          {
            if ((eintrag.Aztyp1 != null && eintrag.Aztyp1.TimeAccount == targetAccount) || (eintrag.Aztyp2 != null && eintrag.Aztyp2.TimeAccount == targetAccount) || (eintrag.Aztyp3 != null && eintrag.Aztyp3.TimeAccount == targetAccount))
            {
              BerechneKontosummen(eintrag, person.Summen, dpeLast);
            }
          }
          else if (eintrag.Aztyp1 != null || eintrag.Aztyp2 != null || eintrag.Aztyp3 != null)
          {
            BerechneKontosummen(eintrag, person.Summen, dpeLast);
          }
        }
        else
        {
          // A day that is neither a continuation nor a candidate closes any open block the same
          // way, then clears it so the next candidate starts a fresh block.
          if (useBrokenCountAlgorithm)
          {
            if (eintrag?.Aztyp1 != null && eintrag.Aztyp1.TimeAccount != targetAccount)
            {
              double anzahl = (eintrag.Bis - eintrag.Von).TotalDays + 1;
              eintrag.Anzahl1 = anzahl;
              person.Summen.AddAnzahl(eintrag.Aztyp1.TimeAccount, anzahl);
            }
          }

          eintrag = null;
          dpeLast = null;
        }
      }

      // The last block is closed after the loop, since no following day closed it.
      if (useBrokenCountAlgorithm)
      {
        if (eintrag?.Aztyp1 != null && eintrag.Aztyp1.TimeAccount != targetAccount)
        {
          double anzahl = (eintrag.Bis - eintrag.Von).TotalDays + 1;
          eintrag.Anzahl1 = anzahl;
          person.Summen.AddAnzahl(eintrag.Aztyp1.TimeAccount, anzahl);
        }
      }
    }

    /// <summary>
    /// Sind die Schichten alle nicht Tiefpunktrelevant (z.B. Sa, So, Fei, EX)?
    /// </summary>
    private bool IstBrueckentag([CanBeNull] DutyDay dpe)
    {
      if (dpe == null)
        return false;

      // A bridge day has no working time, a single shift type and contains the Urlaub formula, so
      // it neither counts nor breaks a block.
      return (dpe.HasArbeitszeit() == false && dpe.HasSingleAzTyp() && dpe.ContainsFormula(ts_DataTimeAccount.eFormula.Urlaub, true));
    }

    /// <summary>
    /// Enthält der Eintrag eine Schicht, deren Konto ausgewertet wird?
    /// </summary>
    private bool IstKandidat([CanBeNull] DutyDay dpe)
    {
      if (dpe is null)
        return false;

      // Urlaub-formula accounts never make a day a candidate; such days are handled by
      // IstBrueckentag. Shifts without a type are skipped before their account is read.
      return dpe.WorkShifts.Any(n => n.ShiftType != null &&
                                     n.ShiftType.TimeAccount.Formula != ts_DataTimeAccount.eFormula.Urlaub &&
                                     m_timeAccounts.Contains(n.ShiftType.TimeAccount));
    }

    public IList<Person> FetchData(IList<ts_DataContract> vertraege, Zeitraum zeitraum, bool useBrokenCountAlgorithm)
    {
      // Without contracts, nothing is loaded and an empty list is returned.
      if (vertraege == null || vertraege.Count == 0)
        return new List<Person>(0);

      // Duty days are loaded for duty-module contracts of the working roster type and the
      // evaluated accounts; the status query below covers the remaining contracts.
      DienstplanFilter dienstplanFilter = new(zeitraum)
      {
        DutyRosterType = m_arbeitsplan,
        Contracts = vertraege.Where(n => n.ContractType.Module == ts_Module.Duty),
        TimeAccounts = m_timeAccounts
      };

      ts_DataDutyRoster_C dpeDAL = new(ts_evt.aktConnection, dienstplanFilter, null);
      List<DutyDay> dpeList = dpeDAL.GetDutyDays().ToList();

      PersStatusFilter statusFilter = new() { Persons = vertraege.Where(n => !(n.ContractType.Module == ts_Module.Duty)).Select(n => n.Person), TimeAccounts = m_timeAccounts, Period = zeitraum };
      ts_DataPersStatus_C statusDAL = new(ts_evt.aktConnection, statusFilter, null);

      // The status query object is passed on as the enumerable of status records.
      return FetchData(vertraege, zeitraum, useBrokenCountAlgorithm, dpeList, statusDAL);
    }

    public IList<Person> FetchData(IList<ts_DataContract> vertraege, Zeitraum zeitraum, bool useBrokenCountAlgorithm, IEnumerable<DutyDay> dpeDAL, IEnumerable<ts_DataPersStatus> absendDispoList)
    {
      IList<Person> dataSource = new List<Person>();

      m_accountsWithDetails = m_timeAccounts.Where(acc => acc.Formula == ts_DataTimeAccount.eFormula.Urlaub || acc.Formula == ts_DataTimeAccount.eFormula.ManuellerUrlaub || acc.Formula == ts_DataTimeAccount.eFormula.Restanspruch || acc.Formula == ts_DataTimeAccount.eFormula.Sonderurlaub).ToList();

      // Contracts are grouped by the department their contract has in the period; contracts
      // without a department are left out of the report.
      foreach (var departmentVertraege in vertraege.GroupBy(n => n.GetContractDepartment(zeitraum)?.WorkArea.Department).Where(n => n.Key != null))
      {
        // One sum list per department, calculated for the period's end date, serves all of its
        // contracts.
        DienstplanSummenListe sum = new DienstplanSummenListe(departmentVertraege.Key, departmentVertraege.ToList(), m_accountsWithDetails, zeitraum.End);

        foreach (var vertrag in departmentVertraege)
        {
          Person person = new Person
          {
            Vetrag = vertrag,
            Summen = new Dictionary<ts_DataTimeAccount, double>(m_timeAccounts.Count)
          };

          // Summen holen
          if (Settings?.ShowVacationData == true)
          {
            // Relies on m_accountsWithDetails, which was set above for this call.
            FetchSumDetails(person, sum);
          }

          // Personendaten aufsammeln und in Liste ausgeben
          if (vertrag.ContractType.Module == ts_Module.Duty)
            FetchEintraege(person, dpeDAL, useBrokenCountAlgorithm);
          else if (absendDispoList != null)
            FetchDispoStatusEintraege(person, absendDispoList);

          // People without entries are kept only when ShowEmptyEntries is set.
          if (person.HasEintraege || Settings?.ShowEmptyEntries == true)
            dataSource.Add(person);
        } // foreach vertrag
      }

      return dataSource;
    }

    private void BerechneKontosummen(Eintrag eintrag, IDictionary<ts_DataTimeAccount, double> summen, [CanBeNull] DutyDay dpe)
    {
      if (dpe == null)
        return;

      // Tracks the accounts already booked for this day, so two absence shifts on the same account
      // count it once. That amount goes to the first such shift's type.
      HashSet<ts_DataTimeAccount> dict = new HashSet<ts_DataTimeAccount>();

      foreach (var ws in dpe.WorkShifts.Where(ws => ws.IsAbsenceType))
      {
        if (!dict.Contains(ws.ShiftType.TimeAccount))
        {
          double betrag = GetAccountValue(dpe, ws.ShiftType.TimeAccount);
          eintrag.AddAnzahl(ws.ShiftType, betrag);
          summen.AddAnzahl(ws.ShiftType.TimeAccount, betrag);
          dict.Add(ws.ShiftType.TimeAccount);
        }
      }
    }

    private double GetAccountValue(DutyDay dpe, ts_DataTimeAccount timeAccount)
    {
      // Holiday accounts use the day's holiday count, and every other account is valued by the
      // shift service.
      if (timeAccount.Formula == ts_DataTimeAccount.eFormula.Feiertage)
      {
        return dpe.HolidayCount;
      }

      return m_shiftService.GetCalculatableDaysOrMinutes(dpe, timeAccount, false);
    }

    public class Person
    {
      public Person()
      {
        Eintraege = new List<Eintrag>();
        Urlaubsanspruch = new List<Urlaubsanspruch>();
      }

      public ts_DataContract Vetrag { get; set; }
      public IList<Eintrag> Eintraege { get; set; }
      public IList<Urlaubsanspruch> Urlaubsanspruch { get; set; }

      public bool HasEintraege => Eintraege != null && Eintraege.Count > 0;

      /// <summary>
      /// Per-account totals; FetchData creates them, sized for the evaluated accounts, and the
      /// Fetch methods fill them.
      /// </summary>
      public IDictionary<ts_DataTimeAccount, double> Summen { get; set; }
    }

    // Struct ist hier kein Anti-Pattern. Keine Performancegründe, aber die Bedeutung.
    public struct Urlaubsanspruch
    {
      public ts_DataTimeAccount Account { get; set; }
      public double Vorjahr { get; set; }
      public double Jahressoll { get; set; }
      public double Korrektur { get; set; }
      public double Genommen { get; set; }
      public double Rest { get; set; }
      public Zeitraum Period { get; internal set; }
    }

    public class Eintrag
    {
      public DateTime Von { get; set; }
      public DateTime Bis { get; set; }

      public double Anzahl1 { get; set; }
      public double Anzahl2 { get; set; }
      public double Anzahl3 { get; set; }

      public IAbsentStatus Aztyp1 { get; set; }
      public IAbsentStatus Aztyp2 { get; set; }
      public IAbsentStatus Aztyp3 { get; set; }

      /// <summary>
      /// Fügt die Betrag dem Konto hinzu.
      /// </summary>
      /// <param name="azTyp">AbsentStatus.</param>
      /// <param name="betrag">Der Betrag.</param>
      public void AddAnzahl([CanBeNull] IAbsentStatus azTyp, double betrag)
      {
        // Null types and zero amounts are ignored. The type is matched against the three slots in
        // order and the first match wins, so a type found in no slot is dropped.
        if (azTyp != null && betrag != 0)
        {
          if (azTyp == Aztyp1)
          {
            Anzahl1 += betrag;
          }
          else if (azTyp == Aztyp2)
          {
            Anzahl2 += betrag;
          }
          else if (azTyp == Aztyp3)
          {
            Anzahl3 += betrag;
          }
        }
      }

      public double GetAnzahl([CanBeNull] ts_DataTimeAccount konto)
      {
        // Sums every slot whose type books to konto, e.g. Aztyp1 and Aztyp3 on the same account
        // with 1 and 0.5 give 1.5; a null account gives 0.
        double result = 0;

        if (konto != null)
        {
          if (Aztyp1 != null && Aztyp1.TimeAccount == konto)
          {
            result += Anzahl1;
          }

          if (Aztyp2 != null && Aztyp2.TimeAccount == konto)
          {
            result += Anzahl2;
          }

          if (Aztyp3 != null && Aztyp3.TimeAccount == konto)
          {
            result += Anzahl3;
          }
        }
        return result;
      }
    }
  }
}
