using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Perso.BedarfsPlan
{
    // The half of Qualifikationsplan the first commit lacks: its constructor and the reading and writing of cells.
    public partial class Qualifikationsplan
    {
        public Qualifikationsplan(IEnumerable<ts_DataPerson> persons, IEnumerable<ts_DataProduction> productions)
        {
            m_data = new Matrixplan<ts_DataPerson, ts_DataProduction, List<ts_DataBasicCast>>(persons, productions);
        }

        /// <summary>The cast entries of the person in the production; null when there are none.</summary>
        [CanBeNull]
        public List<ts_DataBasicCast> GetQuali(ts_DataPerson person, ts_DataProduction production)
            => m_data.TryGetData(person, production, out var data) ? data : null;

        /// <summary>Sets the cast entries of the person in the production; an empty list is stored as null.</summary>
        public void SetQuali(ts_DataPerson person, ts_DataProduction production, [CanBeNull] List<ts_DataBasicCast> quali)
            => m_data.SetData(person, production, quali != null && quali.Count == 0 ? null : quali);

        /// <summary>Adds the cast entry to the person's entries in the production.</summary>
        public void AddQuali(ts_DataPerson person, ts_DataProduction production, ts_DataBasicCast besRep)
        {
            var quali = GetQuali(person, production) ?? new List<ts_DataBasicCast>(1);
            quali.Add(besRep);
            SetQuali(person, production, quali);
        }

        public void DeleteQuali(ts_DataPerson person, ts_DataProduction production) => m_data.SetData(person, production, null);
    }
}
