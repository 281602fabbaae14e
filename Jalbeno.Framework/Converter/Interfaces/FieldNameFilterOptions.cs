using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>Which field names a converter suggests: importance, depth of child converters.</summary>
    public class FieldNameFilterOptions
    {
        public FieldNameFilterOptions()
        {
            SearchDepth = 1;
            WithSubConverter = true;
        }

        /// <summary>Child converters below this importance are left out.</summary>
        public Importance ImportanceFilter { get; set; }

        /// <summary>Below this depth, only child converters of importance Needed are expanded.</summary>
        public int SearchDepth { get; set; }

        public bool WithSubConverter { get; set; }
    }
}
