using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Perso.BedarfsPlan
{
    /// <summary>
    /// Implements a qualification plan, i.e. qualifications for each combination of person and play.
    /// </summary>
    public partial class Qualifikationsplan
    {
        /// <summary>
        /// Holds one list of cast entries per person and production; SetQuali stores null when a
        /// list is empty.
        /// </summary>
        readonly Matrixplan<ts_DataPerson, ts_DataProduction, List<ts_DataBasicCast>> m_data;
    }
}
