/*
 * For each department, loads the working-plan duty roster and the play plan for the period,
 * combines them in a qualifications manager, and collects every work shift of each person inside
 * the period together with the qualifications for that day's productions. Results of all
 * departments go into one dictionary keyed by person, so a person appearing in several departments
 * gets a single list holding shifts from each. When includePersonsWithoutEntries is set, persons
 * of a roster who have no entries are added with an empty list.
 */
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.BedarfsPlan;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class WorkShiftDataService : IWorkShiftDataService
    {
        /// <inheritdoc />
        [NotNull]
        public Dictionary<ts_DataPerson, List<WorkShiftData>> GetWorkShiftData([NotNull] IEnumerable<ts_DataDepartment> departments, Zeitraum period, ts_DataUser userContext, bool includePersonsWithoutEntries)
        {
            var data = new Dictionary<ts_DataPerson, List<WorkShiftData>>();
            foreach (var department in departments)
            AddWorkShiftData(period, department, data, userContext, includePersonsWithoutEntries);
            return data;
        }

        private static void AddWorkShiftData(Zeitraum period, ts_DataDepartment department, Dictionary<ts_DataPerson, List<WorkShiftData>> data, ts_DataUser userContext, bool includePersonsWithoutEntries)
        {
            var dm = DienstplanManager.GetManager(department);
            // The roster is loaded for the period with the working-plan roster type before it is
            // handed to QualifikationsplanManager and before its entries and persons are read
            // below.
            dm.LoadData(period, ts_DataRosterType_C.GetArbeitsplan(), period.Start, null, null, null, userContext);

            var spm = new SpielplanManager(department);
            spm.ConfigureQualificationsFilter(department.DutyRosterLayoutSettings);
            var situationFilter = new ActivityFilter(period) { Status = null };
            spm.LoadSpielplan(situationFilter, department.DutyRosterHeaderSettings.PlaningFilterCriteria, userContext);

            var manager = new QualifikationsplanManager(dm, spm);
            manager.LoadQualifikationen(userContext);

            // Entries are grouped by the person of their contract, so several contracts of one
            // person feed one list.
            foreach (var dutyEntriesofPerson in dm.GetEintraege().GroupBy(d => d.Contract.Person))
            {
                var person = dutyEntriesofPerson.Key;

                List<WorkShiftData> wsd;
                // A list left by an earlier department is reused, so its shifts are merged and
                // Dictionary.Add never sees a duplicate person.
                if (!data.TryGetValue(person, out wsd))
                {
                    wsd = new List<WorkShiftData>();
                    data.Add(person, wsd);
                }

                foreach (var dutyEntry in dutyEntriesofPerson)
                {
                    // Roster entries dated outside the requested period are skipped.
                    if(period.ContainsDate(dutyEntry.Date))
                    {
                        var productions = spm.GetProductionsWithQualifications(dutyEntry.Date, dutyEntry);
                        // Qualifications are worked out once per duty day from that day's
                        // productions and shared by every shift row of that day.
                        var qualifications = manager.GetQuali(person, productions);
                        foreach (var dutyEntryworkShift in dutyEntry.GetWorkShifts())
                        {
                            // The cast requires each element of GetWorkShifts to be a WorkShift.
                            var zeile = new WorkShiftData((WorkShift) dutyEntryworkShift, string.Empty) { Qualifications = qualifications };
                            wsd.Add(zeile);
                        }
                    }
                }
            }

            if (includePersonsWithoutEntries)
            {
                // Only persons not yet present get an empty list, so lists filled here or by an
                // earlier department are kept.
                foreach (var person in dm.Personen)
                {
                    if (!data.ContainsKey(person))
                    {
                        data.Add(person, new List<WorkShiftData>());
                    }
                }
            }
        }
    }
}
