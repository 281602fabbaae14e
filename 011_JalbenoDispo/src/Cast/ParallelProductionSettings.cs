/*
 * Holds one season plus optional filters: genres, owner groups, a production, persons and two sets
 * of locations. Every property but Season is marked as possibly null, so readers must check each
 * before use.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Cast
{
	public class ParallelProductionSettings
	{
		public ts_DataSeason Season { get; set; }

		[CanBeNull]
		public IList<ts_DataGenre> Genres { get; set; }

		[CanBeNull]
		public IList<ts_DataOwnerGroup> OwnerGroups { get; set; }

		[CanBeNull]
		public ts_DataProduction Production { get; set; }

		[CanBeNull]
		public IList<ts_DataPerson> PersonsToCheck { get; set; }

		[CanBeNull]
		public HashSet<ts_DataLocation> LocationsY { get; set; }

		[CanBeNull]
		public HashSet<ts_DataLocation> LocationsX { get; set; }
	}
}
