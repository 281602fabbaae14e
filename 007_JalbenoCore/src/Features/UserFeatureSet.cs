/*
 * Holds one user's feature settings: the user, the default-status data and per-feature data keyed
 * by feature Id.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Features
{
    public class UserFeatureSet
    {
        public ts_DataUser User { get; set; }

        public UserFeatureDefaultData DefaultFeatureStatus { get; set; }

        public IDictionary<string, UserFeatureData> FeatureData { get; set; }
    }
}
