/*
 * Holds a time plan with one row per person and cast lists as cells, and reports how many persons
 * it has.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Matrix;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
	public class CastPerDayMatrix
	{
		private readonly Zeitplan<ts_DataPerson, IList<ts_DataCast>> m_data;

		public int NumPersonen => m_data.NumRows;
	}
}
