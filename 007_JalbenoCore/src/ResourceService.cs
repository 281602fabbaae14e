/*
 * Looks up strings and images across registered ResourceManagers. Each kind has its own set and
 * lock, so registering, clearing and looking up one kind never overlap with each other. A lookup
 * returns the first non-null value it finds. HashSet enumeration order is not defined, so when
 * several managers hold the same name, which one wins is unspecified. A manager registered twice
 * is kept once.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Resources;

namespace Jalbeno.Core
{
	public class ResourceService : IResourceService
	{
		private readonly object m_stringResourcesLock = new object();
		private readonly object m_imageResourcesLock = new object();
		private readonly HashSet<ResourceManager> m_stringResources = new HashSet<ResourceManager>();
		private readonly HashSet<ResourceManager> m_imageResources = new HashSet<ResourceManager>();

		public string GetString(string name)
		{
			lock (m_stringResourcesLock)
			{
				foreach (var resourceManager in m_stringResources)
				{
					var result = resourceManager.GetString(name as string);
					if (result != null)
					{
						return result;
					}
				}
			}

			// A missing key falls back to the key itself, so GetString("X") with no match returns
			// "X".
			return name;
		}

		public void RegisterStringResources(ResourceManager manager)
		{
			lock (m_stringResourcesLock)
			{
				m_stringResources.Add(manager);
			}
		}

		public void ClearStringResources()
		{
			lock (m_stringResourcesLock)
			{
				m_stringResources.Clear();
			}
		}

		public Image GetBitmap(string name)
		{
			// The search stops at the first non-null object even when it has another type. The
			// as-cast then gives null, for example when an Icon is found for GetBitmap.
			return GetImageResource(name) as Image;
		}

		public Icon GetIcon(string name)
		{
			return GetImageResource(name) as Icon;
		}

		private object GetImageResource(string name)
		{
			lock (m_imageResourcesLock)
			{
				foreach (var resourceManager in m_imageResources)
				{
					var result = resourceManager.GetObject(name as string);
					if (result != null)
					{
						return result;
					}
				}
			}

			return null;
		}

		public void RegisterImageResources(ResourceManager manager)
		{
			lock (m_imageResourcesLock)
			{
				m_imageResources.Add(manager);
			}
		}

		public void ClearImageResources()
		{
			lock (m_imageResourcesLock)
			{
				m_imageResources.Clear();
			}
		}
	} // Class: ResourceService
} // Namespace: Jalbeno.Core
