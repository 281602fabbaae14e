namespace Jalbeno.Core.Policies;

using Jalbeno.Core.Commands;
    
    /// <summary>
    /// Default implementation of the view security policy.
    /// Checks for permissions specified in view configurations.
    /// </summary>
    public class DefaultViewSecurityPolicy : IViewSecurityPolicy
    {
        /// <summary>
        /// Used only for views that name permissions, so open views never touch it.
        /// </summary>
        private readonly ISecurityService m_securityService;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultViewSecurityPolicy"/> class.
        /// </summary>
        /// <param name="securityService">The security service to use for permission checks.</param>
        public DefaultViewSecurityPolicy(ISecurityService securityService)
        {
            // The service is stored without a null check; a null service only fails later, in
            // HasAccess, when a view names permissions.
            m_securityService = securityService;
        }
        
        /// <summary>
        /// Determines whether the specified view configuration is accessible 
        /// based on the required permissions.
        /// </summary>
        /// <param name="viewConfiguration">The view configuration to check.</param>
        /// <returns>True if access is allowed, otherwise false.</returns>
        public bool HasAccess(IViewConfiguration viewConfiguration)
        {
            // If no specific permissions are required, access is always allowed
            if (viewConfiguration == null || string.IsNullOrEmpty(viewConfiguration.RequiredPermissions))
            {
                // A null configuration or an empty or null RequiredPermissions string grants
                // access, so a view is open by default and only restricted when it names
                // permissions.
                return true;
            }
            
            // Check if the current user has the required permissions
            return m_securityService.HasPermissions(viewConfiguration.RequiredPermissions);
        }
    }
