using System.ComponentModel;
using System.Resources;

namespace Jalbeno.Framework
{
    /// <summary>
    /// The display name is the text of the resource key in the given resources, the key itself where there is none.
    /// A part derives its own attribute passing its Resources.ResourceManager.
    /// </summary>
    public abstract class LocalizedDisplayNameAttributeBase : DisplayNameAttribute
    {
        private readonly string m_key;
        private readonly ResourceManager m_resourceManager;

        protected LocalizedDisplayNameAttributeBase(string key, ResourceManager resourceManager)
            : base(key)
        {
            m_key = key;
            m_resourceManager = resourceManager;
        }

        public override string DisplayName => m_resourceManager?.GetString(m_key) ?? m_key;
    }
}
