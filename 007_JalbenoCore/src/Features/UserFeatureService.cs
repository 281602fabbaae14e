/*
 * Loads, saves and answers queries about per-user feature availability. A UserFeatureSet is built
 * from the user's stored default record and per-feature records, matched against the features the
 * IFeatureService has registered. Saving writes only statuses that are neither inherited nor
 * default, and deletes stored records for statuses set back to default. The current user's set is
 * loaded lazily and kept. IsFeatureUsed results are cached per feature Id and cleared on
 * ResetCacheEvent and after each save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.Events;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.Features
{
    public class UserFeatureService : IUserFeatureService
    {
        private readonly IFeatureService m_featureService;

        private bool m_isInitialized;

        private UserFeatureSet m_currentUserFeatureSet;

        /// <summary>
        /// Case-insensitive. Holds IsFeatureUsed answers keyed only by feature Id.
        /// </summary>
        private readonly Dictionary<string, bool> m_isFeatureUsedCache = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        public UserFeatureService(IFeatureService featureService, IEventAggregator eventAggregator)
        {
            m_featureService = featureService;

            // Any ResetCacheEvent empties the IsFeatureUsed cache. It does not affect the loaded
            // current-user set.
            eventAggregator.GetEvent<ResetCacheEvent>().Subscribe(o => m_isFeatureUsedCache.Clear());
        }

        public void FinishedInitializing()
        {
            m_isInitialized = true;
        }

        public UserFeatureSet CurrentUserFeatureSet
        {
            // Loaded for the logged-in user on first access and reused after that.
            get { return m_currentUserFeatureSet ?? (m_currentUserFeatureSet = LoadUserFeatureSet(ts_evt.Security.User)); }
        }

        public UserFeatureSet LoadUserFeatureSet(ts_DataUser user)
        {
            var userFeatureSet = new UserFeatureSet
                                     {
                                         User = user,
                                     };
            var defaultTask = new ts_DataUserFeatureDefault_C(ts_evt.aktConnection, user);
            // When no default record is stored this is null, which maps to JalbenoDefault.
            var defaultUserFeatureDefault = defaultTask.FirstOrDefault();

            userFeatureSet.DefaultFeatureStatus = new UserFeatureDefaultData(defaultUserFeatureDefault);

            var userFeaturesTask = new ts_DataUserFeature_C(ts_evt.aktConnection, user);
            IEnumerable<IFeature> features = m_featureService.GetRegisteredFeatures();

            // Only registered features get entries, so stored records for other Ids are left out.
            // The user's default status is passed to each UserFeatureData.
            IDictionary<string, UserFeatureData> featureData = GetFeatureData(features, userFeaturesTask, userFeatureSet.DefaultFeatureStatus.FeatureStatus);
            userFeatureSet.FeatureData = featureData;

            return userFeatureSet;
        }

        private IDictionary<string, UserFeatureData> GetFeatureData(IEnumerable<IFeature> features, IList<ts_DataUserFeature> userFeatures, FeatureStatus defaultFeatureStatus)
        {
            // ToDictionary throws if two stored records share a FeatureId ignoring case.
            var userFeaturesDictionary = userFeatures.ToDictionary(uf => uf.FeatureId, StringComparer.OrdinalIgnoreCase);

            var featureData = new Dictionary<string, UserFeatureData>(StringComparer.OrdinalIgnoreCase);

            foreach (IFeature feature in features)
            {
                ts_DataUserFeature userFeature = userFeaturesDictionary.GetOrDefault(feature.Id);
                var userFeatureData = new UserFeatureData(feature, userFeature, defaultFeatureStatus);

                featureData[feature.Id] = userFeatureData;
            }

            return featureData;
        }

        public void SaveUserFeatures(UserFeatureSet userFeatureSet)
        {
            SaveFeatureDefaultData(userFeatureSet);
            SaveFeatureData(userFeatureSet);

            // The cache is cleared because saved records change the counts that IsFeatureUsed
            // relies on.
            m_isFeatureUsedCache.Clear();
        }

        private void SaveFeatureDefaultData(UserFeatureSet userFeatureSet)
        {
            // An inherited status writes nothing, and JalbenoDefault deletes any stored record.
            // Any other status updates the stored record, or creates one for the user, saving
            // IsAvailable from IsActive and IsInherited as false.
            if (userFeatureSet.DefaultFeatureStatus.FeatureStatus.IsInherited)
            {
                return;
            }
            if (userFeatureSet.DefaultFeatureStatus.FeatureStatus.IsJalbenoDefault)
            {
                if (userFeatureSet.DefaultFeatureStatus.UserFeatureDefault != null)
                {
                    userFeatureSet.DefaultFeatureStatus.UserFeatureDefault.Delete();
                }
                return;
            }
            ts_DataUserFeatureDefault userDefaultFeature = userFeatureSet.DefaultFeatureStatus.UserFeatureDefault;
            if (userDefaultFeature == null)
            {
                // A new record from the data cache gets only the user Id here, before IsAvailable
                // and IsInherited are filled in below.
                userDefaultFeature = ts_evt.DataCache.GetDataNew<ts_DataUserFeatureDefault_C, ts_DataUserFeatureDefault>();
                userDefaultFeature.UserId = userFeatureSet.User.UserID;
            }
            userDefaultFeature.IsAvailable = userFeatureSet.DefaultFeatureStatus.FeatureStatus.IsActive;
            userDefaultFeature.IsInherited = false;
            userDefaultFeature.Save();
        }

        private static void SaveFeatureData(UserFeatureSet userFeatureSet)
        {
            foreach (UserFeatureData userFeatureData in userFeatureSet.FeatureData.Values)
            {
                // The same rules as for the default record apply per feature: an inherited status
                // is skipped, a default status deletes the stored record, and otherwise the record
                // is updated or created and then saved.
                if (userFeatureData.FeatureStatus.IsInherited)
                {
                    continue;
                }
                if (userFeatureData.FeatureStatus.IsDefault)
                {
                    if (userFeatureData.UserFeature != null)
                    {
                        userFeatureData.UserFeature.Delete();
                    }
                    continue;
                }
                ts_DataUserFeature userFeature = userFeatureData.UserFeature;
                if (userFeature == null)
                {
                    userFeature = ts_evt.DataCache.GetDataNew<ts_DataUserFeature_C, ts_DataUserFeature>();
                    userFeature.UserId = userFeatureSet.User.UserID;
                    userFeature.FeatureId = userFeatureData.Feature.Id;
                }
                userFeature.IsAvailable = userFeatureData.FeatureStatus.IsActive;
                userFeature.IsInherited = false;
                userFeature.Save();
            }
        }

        public bool IsAvailable(string featureId, [CanBeNull] ts_DataUser specialUser = null)
        {
            if (!m_featureService.IsRegistered(featureId))
            {
                return false;
            }

            try
            {
                // The current user uses the cached set. Any other user's set is loaded anew on
                // every call.
                UserFeatureSet featureSetToUse = specialUser == null || specialUser == ts_evt.Security.User ? CurrentUserFeatureSet : LoadUserFeatureSet(specialUser);

                UserFeatureData featureData;
                // A registered feature missing from the set counts as unavailable.
                return featureSetToUse.FeatureData.TryGetValue(featureId, out featureData) && featureData.FeatureStatus.IsActive;
            }
            catch
            {
                // Any exception while loading falls back to the feature's IsAvailableByDefault.
                return m_featureService.GetRegisteredFeature(featureId).IsAvailableByDefault;
            }
        }

        /// <summary>
        /// Builds a set with no user and no stored records, so every feature takes the
        /// JalbenoDefault status.
        /// </summary>
        public UserFeatureSet GetEmptyUserFeatureSet()
        {
            var userFeatureSet = new UserFeatureSet
                                     {
                                         User = null,
                                         DefaultFeatureStatus = new UserFeatureDefaultData(null)
                                     };
            IEnumerable<IFeature> features = m_featureService.GetRegisteredFeatures();
            // An empty record list means no feature has a stored override.
            var emptyUserFeatures = new List<ts_DataUserFeature>(0);

            IDictionary<string, UserFeatureData> featureData = GetFeatureData(features, emptyUserFeatures, userFeatureSet.DefaultFeatureStatus.FeatureStatus);
            userFeatureSet.FeatureData = featureData;

            return userFeatureSet;
        }

        public bool IsFeatureUsed(string featureId, bool defaultValue)
        {
            bool cachedValue;
            if (m_isFeatureUsedCache.TryGetValue(featureId, out cachedValue))
            {
                return cachedValue;
            }

            // Counts default records and this feature's records for the opposite of defaultValue.
            // For example, with defaultValue false it counts for true, and a count above zero in
            // either makes the result true.
            bool newValue = !defaultValue;
            if (ts_DataUserFeatureDefault_C.CountIsAvailable(newValue) > 0 ||
                ts_DataUserFeature_C.CountIsAvailable(featureId, newValue) > 0)
            {
                // The result is cached under featureId alone, so a later call with another
                // defaultValue gets this answer until the cache is cleared.
                m_isFeatureUsedCache[featureId] = newValue;
                return newValue;
            }

            m_isFeatureUsedCache[featureId] = defaultValue;
            return defaultValue;
        }
    }
}
