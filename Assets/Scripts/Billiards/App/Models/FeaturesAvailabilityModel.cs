/*
 * Answers whether a named feature is enabled, using two maps. Overrides are checked first, then
 * global features, and a name found in neither counts as off.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models
{
    public class FeaturesAvailabilityModel
    {
        public static readonly string FeaturesFieldName = "features";
        public static readonly string FeaturesOverrideFieldName = "features_override";

        private Dictionary<string, bool> features;
        private Dictionary<string, bool> featuresOverrides;

        public FeaturesAvailabilityModel()
        {
            features = new Dictionary<string, bool>();
            featuresOverrides = new Dictionary<string, bool>();
        }

        public bool IsFeatureAvailable(FeatureType type)
        {
            // FeatureType names are lowercased with ToLowerInvariant, so stored keys must be
            // lowercase for enum lookups to match.
            return IsFeatureAvailable(type.ToString().ToLowerInvariant());
        }

        /// <summary>
        /// An override beats the global value: global 'chat' true with override 'chat' false yields
        /// false.
        /// </summary>
        public bool IsFeatureAvailable(string name)
        {
            if (featuresOverrides != null && featuresOverrides.ContainsKey(name))
            {
                return featuresOverrides[name];
            }

            if (features != null && features.ContainsKey(name))
            {
                return features[name];
            }
            return false;
        }

        /// <summary>
        /// Replaces only the global map; overrides stay until ClearAvailabilityOverrides is called.
        /// </summary>
        public void ClearGlobalAvailability()
        {
            features = new Dictionary<string, bool>();
        }

        public void ClearAvailabilityOverrides()
        {
            featuresOverrides = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate name, so clear the map before reloading the same
        /// features.
        /// </summary>
        public void AddFeature(string name, bool enabled)
        {
            features.Add(name, enabled);
        }

        /// <summary>
        /// Also uses Add, so a repeated override name throws unless ClearAvailabilityOverrides ran
        /// first.
        /// </summary>
        public void AddFeatureOverride(string name, bool enabled)
        {
            featuresOverrides.Add(name, enabled);
        }
    }
}
