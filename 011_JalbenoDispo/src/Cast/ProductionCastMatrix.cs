/*
 * Groups one production with its cast matrix, production team list and personnel status list as
 * plain settable properties, with no logic.
 */
using System.Collections.Generic;

namespace Jalbeno.Dispo.Cast
{
	class ProductionCastMatrix
	{
		public DataClasses.Dispo.ts_DataProduction Production { get; set; }
		public CastMatrix CastMatrix { get; set; }
		public IList<DataClasses.Dispo.ts_DataBasicCast> ProductionTeam { get; set; }
		public IList<DataClasses.Personal.ts_DataPersStatus> PersStatus { get; set; }
	}
}
