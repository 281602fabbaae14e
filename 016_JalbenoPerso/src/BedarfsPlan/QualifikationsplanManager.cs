/*
 * Keeps, per person and production, the list of basic cast entries a person is qualified for, in a
 * plan built from the persons of the duty roster manager and the productions of the schedule
 * manager. LoadQualifikationen must run first: it creates the plan, and every other method throws
 * NullReferenceException until it has. Reads go straight to the plan. Writes replace the whole
 * list stored for a person and production. The role-based AddQuali and DeleteQuali also save or
 * delete the entries themselves, while SetQuali and the other AddQuali only change the plan.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Matrix;
using Jalbeno.Perso.EinsatzPlan;

namespace Jalbeno.Perso.BedarfsPlan
{
	/// <summary>
	/// Manager für die Qualifikationen.
	/// </summary>
	public partial class QualifikationsplanManager
	{
        /// <summary>
        /// Persons and productions indexed by id; loading uses them both as the filter and to
        /// resolve entries back to objects.
        /// </summary>
        IndexedDataClassList<ts_DataPerson> m_personal;
        IndexedDataClassList<ts_DataProduction> m_stuecke;
        Qualifikationsplan? m_qualiPlan;

        /// <summary>
        /// Takes the persons from the duty roster manager and the productions from the schedule
        /// manager and chains to the constructor that takes those two lists.
        /// </summary>
        public QualifikationsplanManager(DienstplanManager dutyRosterManager, SpielplanManager scheduleManager)
            : this(dutyRosterManager.Personen, scheduleManager.Stuecke)
        {
        }
         
        /// <summary>
        /// Lädt die Besetzungsdaten.
        /// </summary>
        public void LoadQualifikationen(ts_DataUser? userContext = null)
        {
            // A new plan is created on each call, so reloading drops all earlier changes to the
            // plan.
            m_qualiPlan = new Qualifikationsplan(m_personal, m_stuecke);
            var filter = new BasicCastFilter
            {
                Persons = m_personal,
                Productions = m_stuecke,
                OnlyPerformance = true,
                Module = ts_Module.Dispo
            };

            // Loads only performance entries of the Dispo module for the indexed persons and
            // productions, in the given user context.
            var besRepCol = new ts_DataBasicCast_C(ts_evt.aktConnection, filter, userContext);
            // Roles are loaded before the loop, because each entry's production is read through
            // its role.
            besRepCol.LoadRoles();
            foreach (var besRep in besRepCol)
            {
                ts_DataProduction production;
                ts_DataPerson person;
                // An entry whose production or person is not in the indexed lists is skipped.
                if (m_stuecke.TryGetValue(besRep.Role.ProductionId, out production) && m_personal.TryGetValue(besRep.PersonId, out person))
                {
                    m_qualiPlan.AddQuali(person, production, besRep);
                }
            }
        }

        /// <summary>
        /// Gibt die Qualifikationen einer Person bezogen auf eine Produktion zurück.
        /// </summary>
        [CanBeNull]
        public List<ts_DataBasicCast> GetQuali(ts_DataPerson person, ts_DataProduction production)
        {
            if (m_qualiPlan == null)
                throw  new NullReferenceException("Not initialized!");

            // May return null when the plan holds no list for this person and production.
            return m_qualiPlan?.GetQuali(person, production);
        }

        /// <summary>
        /// Setzt die Qualifikationen einer Person bezogen auf eine Produktion.
        /// </summary>
        public void SetQuali(ts_DataPerson person, ts_DataProduction stueck, [CanBeNull] List<ts_DataBasicCast> quali)
        {
            if (m_qualiPlan == null)
                throw new NullReferenceException("Not initialized!");

            // An empty list is stored as null, so an empty list and no entry look the same to
            // later reads.
            if (quali != null && quali.Count == 0)
                quali = null;

            m_qualiPlan.SetQuali(person, stueck, quali);
        }

        /// <summary>
        /// Fügt eine neue Besetzung hinzu.
        /// </summary>
        public List<ts_DataBasicCast> AddQuali(ts_DataPerson person, ts_DataRole role, ts_DataRepertoireCategory repertoireCategory)
        {
            // GetQuali throws if nothing is loaded, which is why the plan can be used with the
            // null-forgiving operator below.
            var quali = GetQuali(person, role.Production);
            if (quali == null)
                quali = new List<ts_DataBasicCast>(1);

            // Matches by role id, so adding the same role again only updates the category of the
            // existing entry.
            var q = quali.FindLast(t => t.RoleId == role.RoleId);
            if (q == null)
            {
                q = ts_evt.DataCache.GetDataNew<ts_DataBasicCast_C, ts_DataBasicCast>();
                q.Role = role;
                q.Person = person;
                quali.Add(q);
            }

            q.BasicCastCategory = repertoireCategory;
            string message;
            // Saving happens before the plan is updated, so a failed save throws without storing
            // the list back into the plan.
            if (!q.Save(out message))
                throw new Exception(message);

            m_qualiPlan!.SetQuali(person, role.Production, quali);

            return quali;
        }
        
        /// <summary>
        /// Fügt eine neue Besetzung hinzu.
        /// </summary>
        public List<ts_DataBasicCast> AddQuali(ts_DataPerson person, ts_DataProduction production, ts_DataBasicCast besRep)
        {
            if (m_qualiPlan == null)
                throw new NullReferenceException("Not initialized!");

            var quali = GetQuali(person, production);
            if (quali == null)
                quali = new List<ts_DataBasicCast>(1);

            // Compares roles rather than role ids, and nothing is saved. The plan is only written
            // when a new entry was added.
            if (!quali.Exists(t => t.Role == besRep.Role))
            {
                quali.Add(besRep);
                m_qualiPlan.SetQuali(person, production, quali);
            }

            return quali;
        }

        /// <summary>
        /// Löscht die Besetzungen zu einer Person und einer Produktion.
        /// </summary>
        public void DeleteQuali(ts_DataPerson person, ts_DataProduction production)
        {
            if( m_qualiPlan==null)
                throw new NullReferenceException("Not initialized!");

            var quali = GetQuali(person, production);
            if (quali != null)
            {
                // Each entry is deleted before the plan cell is removed. If there is no list,
                // nothing happens.
                quali.ForEach(b => b.Delete());
                m_qualiPlan.DeleteQuali(person, production);
            }
        }

        /// <summary>
        /// Gibt die Qualifikationen einer Person bezogen auf mehrere Produktionen zurück.
        /// </summary>
        public List<ts_DataBasicCast> GetQuali(ts_DataPerson person, IList<ts_DataProduction> production)
        {
            if (m_qualiPlan == null)
                throw new NullReferenceException("Not initialized!");

            // Never returns null: productions without an entry add nothing, and an empty
            // production list gives an empty list.
            var quali = new List<ts_DataBasicCast>(5);
            for (var i = 0; i < production.Count; i++)
            {
                var tmp = GetQuali(person, production[i]);
                if (tmp != null)
                    quali.AddRange(tmp);
            }

            return quali;
        }
    }
}
