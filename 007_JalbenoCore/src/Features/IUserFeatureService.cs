using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Features
{
    /// <summary>
    /// Represents a service to manage and access the user features.
    /// </summary>
    public interface IUserFeatureService
    {
        /// <summary>
        /// Notifies the service that the new features have been registered.
        /// Call once after the service has been initialized.
        /// </summary>
        void FinishedInitializing();

        /// <summary>
        /// Loads from a user the a set of features that are available to this user.
        /// This method collects all available features of the feature service without respecting of the framework shock.
        /// </summary>
        /// <param name="user">The user to get the features for.</param>
        /// <returns>A list of features that are available and used by this user.</returns>
        UserFeatureSet LoadUserFeatureSet(ts_DataUser user);

        /// <summary>
        /// Saves the user features.
        /// </summary>
        void SaveUserFeatures(UserFeatureSet userFeatureSet);

        /// <summary>
        /// Checks if the specified feature Id is available for the user
        /// </summary>
        /// <param name="featureId">The feature to check</param>
        /// <param name="user">The user to check. If null, the current user will be taken.</param>
        /// <returns>True if its available, otherwise false</returns>
        bool IsAvailable(string featureId, [CanBeNull] ts_DataUser user = null);

        /// <summary>
        /// Returns a set with no features, for use as a starting point.
        /// </summary>
        UserFeatureSet GetEmptyUserFeatureSet();


        /// <summary>
        /// Checks if the specified feature Id is used by the user or if we have default values
        /// </summary>
        /// <param name="featureId">The feature to check</param>
        /// <param name="defaultValue">The default handling if we have no values in the user features</param>
        /// <returns>True if its used, otherwise false</returns>
        bool IsFeatureUsed(string featureId, bool defaultValue);
    }
}
