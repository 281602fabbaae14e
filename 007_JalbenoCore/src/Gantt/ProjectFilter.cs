/*
 * Holds filter criteria: locations, project task types, the OnlyPremiers flag, a variant, activity
 * types and productions. All are plain settable values with no checks, except that Variant falls
 * back to the master variant.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.ProjectPlaning;

namespace Jalbeno.Core.Gantt
{
    public class ProjectFilter
    {
        IList<ts_DataLocation> _Locations;
        HashSet<ts_DataProjectTaskType> projectTaskTypes;
        bool _OnlyPremiers;
        ts_DataVariant m_variant;

        public IList<ts_DataLocation> Locations
        {
            get { return _Locations; }
            set { _Locations = value; }
        }

        public HashSet<ts_DataProjectTaskType> ProjectTaskTypes
        {
            get
            {
                return projectTaskTypes;
            }
            set
            {
                projectTaskTypes = value;
            }
        }

        public bool OnlyPremiers
        {
            get { return _OnlyPremiers; }
            set { _OnlyPremiers = value; }
        }

        public ts_DataVariant Variant
        {
            // While no variant is set, or after null is assigned, each read calls GetMasterVariant
            // again instead of caching its result.
            get { return m_variant != null ? m_variant : ts_DataVariant_C.GetMasterVariant(); }
            set { m_variant = value; }
        }

        public IList<ts_DataActivityType> ActivityTypes { get; set; }

        public IList<ts_DataProduction> Productions { get; set; }
    }
}
