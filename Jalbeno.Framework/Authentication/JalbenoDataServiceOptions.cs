using System;

namespace Jalbeno.Framework.Authentication
{
    /// <summary>The data-service options a token validator works with.</summary>
    public class JalbenoDataServiceOptions
    {
        public JalbenoDataServiceOptions(JalbenoDataServiceOptionsConfiguration configuration)
        {
            // Null is rejected here, so Configuration is never null after construction.
            Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        public JalbenoDataServiceOptionsConfiguration Configuration { get; }
    }
}
