namespace Jalbeno.Dispo.Activities
{
    using System;
    using System.Collections.Generic;

    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Personal;

    /// <summary>
    /// An instance holding all necessary data to render a production row within the different season schedule views.
    /// </summary>
    public class ProductionSeasonData
    {
        /// <summary>
        /// Premiere is null when the production has none in the shown data.
        /// </summary>
        public ts_DataProduction Production { get; set; }

        public DateTime? Premiere { get; set; }

        public List<ts_DataActivity> Activities { get; set; }

        /// <summary>
        /// Sets keep each person once per cast group even if several activities list them.
        /// </summary>
        public HashSet<ts_DataPerson> BasicCastActors { get; set; }

        public HashSet<ts_DataPerson> BasicCastLeadingTeam { get; set; }
    }
}
