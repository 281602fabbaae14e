/*
 * Pairs a feature with a user's stored switch for it, if any, and works out the resulting
 * FeatureStatus once in the constructor; the status cannot change afterwards because it has no
 * setter. Without a switch, GetDefaultStatus maps the supplied default status to DefaultActivated
 * or DefaultDeactivated.
 */
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Features
{
  public class UserFeatureData
  {
    FeatureStatus m_featureStatus;

    [NotNull]
    public FeatureStatus FeatureStatus
    {
      get => m_featureStatus;
    }

    public IFeature Feature { get; }

    [CanBeNull]
    public ts_DataUserFeature UserFeature { get; }

    /// <summary>
    /// A stored switch gives the status (inherited when it comes from a group); without one the feature takes the
    /// user's default status.
    /// </summary>
    public UserFeatureData(IFeature feature, [CanBeNull] ts_DataUserFeature userFeature, FeatureStatus defaultFeatureStatus)
    {
      Feature = feature;
      UserFeature = userFeature;
      if (userFeature == null)
      {
        m_featureStatus = GetDefaultStatus(feature, defaultFeatureStatus);
      }
      else if (userFeature.IsAvailable)
      {
        m_featureStatus = userFeature.IsInherited ? FeatureStatus.InheritedActivated : FeatureStatus.Activated;
      }
      else
      {
        m_featureStatus = userFeature.IsInherited ? FeatureStatus.InheritedDeactivated : FeatureStatus.Deactivated;
      }
    }

    /// <summary>
    /// Reduces a default status to its active flag: the Jalbeno default defers to the feature, so a
    /// feature with IsAvailableByDefault false gives DefaultDeactivated; any other status gives
    /// DefaultActivated when IsActive, else DefaultDeactivated. Inherited flags on the input are
    /// not carried over.
    /// </summary>
    public static FeatureStatus GetDefaultStatus(IFeature feature, FeatureStatus defaultFeatureStatus)
    {
      if (defaultFeatureStatus.IsJalbenoDefault)
      {
        if (!feature.IsAvailableByDefault)
        {
          return FeatureStatus.DefaultDeactivated;
        }
        else
        {
          return FeatureStatus.DefaultActivated;
        }
      }
      else
      {
        if (!defaultFeatureStatus.IsActive)
        {
          return FeatureStatus.DefaultDeactivated;
        }
        else
        {
          return FeatureStatus.DefaultActivated;
        }
      }
    }
  }
}
