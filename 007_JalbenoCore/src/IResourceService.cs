using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using Jalbeno.Framework;

namespace Jalbeno.Core {
	/// <summary>
	/// Callback interface for accessing string resources that are loaded lazily.
	/// </summary>
	public interface IResourceService {
		/// <summary>
		/// Gets the string.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>The string Resource</returns>
		string GetString(string name);

		/// <summary>
		/// Registers the string resources.
		/// </summary>
		/// <param name="manager">The manager.</param>
		void RegisterStringResources(ResourceManager manager);

		/// <summary>
		/// Clears the string resources.
		/// </summary>
		void ClearStringResources();

		/// <summary>
		/// Images are registered and cleared through their own methods, apart from the string
		/// resources, and looked up by name as an Icon or an Image.
		/// </summary>
		void RegisterImageResources(ResourceManager resourceManager);

		Icon GetIcon(string name);

		Image GetBitmap(string name);

		void ClearImageResources();
	}
}
