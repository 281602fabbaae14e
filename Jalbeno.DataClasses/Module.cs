using System.Collections.Generic;

namespace Jalbeno.DataClasses
{
    /// <summary>Sets of modules (OwnerGroups.Modul) that belong together.</summary>
    public static class Module
    {
        /// <summary>The artistic modules: scheduling and orchestra (cf. ts_DataOwnerGroup.IsArtistic).</summary>
        public static IList<ts_Module> ArtisticModuls { get; } = new[] { ts_Module.Dispo, ts_Module.OrchesterMitHrTimePlan };
        /// <summary>The artistic modules as one flag value (the owner groups whose module it holds count as artistic).</summary>
        public static ts_Module ArtisticModulsFlag => ts_Module.Dispo | ts_Module.OrchesterMitHrTimePlan;
        /// <summary>The modules of the artistic soloists, whose cast is grouped by the scenes they play.</summary>
        public static IList<ts_Module> ArtisticSoloistModules { get; } = new[] { ts_Module.Dispo };
    }
}
