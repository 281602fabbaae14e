/*
 * Pairs a user's stored feature-default record, which may be absent, with the FeatureStatus
 * derived from it. The status is computed once in the constructor through GetDefaultFeatureStatus
 * and can't be set from outside, so it does not follow later edits to the record.
 * UserFeatureService reads both the record and the status when loading and saving.
 */
using System.Diagnostics.CodeAnalysis;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Features
{
    public class UserFeatureDefaultData
    {
        [NotNull]
        private FeatureStatus m_featureStatus;

        [NotNull]
        public FeatureStatus FeatureStatus
        {
            get { return m_featureStatus; }
            private set { m_featureStatus = value; }
        }

        [CanBeNull]
        public ts_DataUserFeatureDefault UserFeatureDefault { get; }

        public UserFeatureDefaultData([CanBeNull] ts_DataUserFeatureDefault userFeatureDefault)
        {
            // The record is kept so that a later save can update or delete it instead of creating
            // a new one.
            UserFeatureDefault = userFeatureDefault;
            FeatureStatus = GetDefaultFeatureStatus(userFeatureDefault);
        }

        /// <summary>
        /// No stored record maps to JalbenoDefault; otherwise IsAvailable picks activated or
        /// deactivated and IsInherited picks the inherited variant of it.
        /// </summary>
        public static FeatureStatus GetDefaultFeatureStatus([CanBeNull] ts_DataUserFeatureDefault userFeatureDefault)
        {
            if (userFeatureDefault == null)
            {
                return FeatureStatus.JalbenoDefault;
            }
            if (userFeatureDefault.IsAvailable)
            {
                return userFeatureDefault.IsInherited ? FeatureStatus.InheritedActivated : FeatureStatus.Activated;
            }
            return userFeatureDefault.IsInherited ? FeatureStatus.InheritedDeactivated : FeatureStatus.Deactivated;
        }
    }
}
