using System.ComponentModel;
using System.Resources;

namespace Jalbeno.Framework
{
    /// <summary>
    /// The category is the text of the resource key in the given resources, the key itself where there is none.
    /// A part derives its own attribute passing its Resources.ResourceManager.
    /// </summary>
    public abstract class LocalizedCategoryAttributeBase : CategoryAttribute
    {
        private readonly ResourceManager m_resourceManager;

        protected LocalizedCategoryAttributeBase(string key, ResourceManager resourceManager)
            : base(key)
        {
            m_resourceManager = resourceManager;
        }

        protected override string GetLocalizedString(string value) => m_resourceManager?.GetString(value) ?? value;
    }
}
