/*
 * Attribute that carries a feature id string, set once in the constructor and read-only
 * afterwards.
 */
using System;
namespace Jalbeno.DataTypes.Attributes
{
    public class AvailableWithFeatureAttribute : Attribute
    {
        public string FeatureId { get; }
        public AvailableWithFeatureAttribute(string featureId)
        {
            FeatureId = featureId;
        }
    }

}
