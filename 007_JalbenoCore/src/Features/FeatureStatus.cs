/*
 * Provides a fixed set of status values for a feature, each combining whether it is active with
 * flags saying whether the state is a default, inherited or the Jalbeno default, plus a display
 * name from the resources. The private constructor means callers pick one of the static instances
 * and branch on their flags, as UserFeatureData does.
 */
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Features
{
    /// <summary>
    /// FeatureStatus
    /// </summary>
    public class FeatureStatus
    {
        /// <summary>
        /// Is Active
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Name
        /// </summary>
        [LocalizationRequired]
        public string Name { get; private set; }

        /// <summary>
        /// Is Default
        /// </summary>
        public bool IsDefault { get; private set; }

        /// <summary>
        /// Is Inherited
        /// </summary>
        public bool IsInherited { get; private set; }

        /// <summary>
        /// Jalbeno Default
        /// </summary>
        public bool IsJalbenoDefault { get; private set; }

        /// <summary>
        /// No other instances can be made, so every status in use is one of the statics below.
        /// </summary>
        private FeatureStatus() { }

        /// <summary>
        /// Names are read from the resources once, when these static fields are initialized, so
        /// each instance keeps the text returned at that moment.
        /// </summary>
        public static FeatureStatus Activated = new FeatureStatus
        {
            IsActive = true,
            Name = Properties.Resources.FeatureStatus_Activated_Name
        };
        public static FeatureStatus DefaultActivated = new FeatureStatus
        {
            IsActive = true,
            Name = Properties.Resources.FeatureStatus_DefaultActivated_Name,
            IsDefault = true
        };
        public static FeatureStatus InheritedActivated = new FeatureStatus
        {
            IsActive = true,
            Name = Properties.Resources.FeatureStatus_InheritedActivated_Name,
            IsInherited = true
        };
        public static FeatureStatus Deactivated = new FeatureStatus
        {
            IsActive = false,
            Name = Properties.Resources.FeatureStatus_Deactivated_Name
        };
        public static FeatureStatus DefaultDeactivated = new FeatureStatus
        {
            IsActive = false,
            Name = Properties.Resources.FeatureStatus_DefaultDeactivated_Name,
            IsDefault = true
        };
        public static FeatureStatus InheritedDeactivated = new FeatureStatus
        {
            IsActive = false,
            Name = Properties.Resources.FeatureStatus_InheritedDeactivated_Name,
            IsInherited = true
        };
        /// <summary>
        /// IsActive stays false here; GetDefaultStatus treats this instance as a marker and takes
        /// the feature's own IsAvailableByDefault instead.
        /// </summary>
        public static FeatureStatus JalbenoDefault = new FeatureStatus
        {
            Name = Properties.Resources.FeatureStatus_JalbenoDefault_Name,
            IsDefault = true,
            IsJalbenoDefault = true
        };
    }
}
