/*
 * Application configuration stored as XML: update settings and a list of named database connection
 * profiles, loaded and saved in UTF-8 through ts_Serialization. The XmlSerializer calls the
 * parameterless constructors, so elements missing from a file keep their constructor defaults
 * (empty strings, false, an empty list) rather than null. DefaultConfigFile points at config.xml
 * in the executable's folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Configuration
{
	[XmlRoot("Configuration")]
	public class ApplicationConfig
	{
		/// <summary>
		/// Application.StartupPath is the folder that holds the executable, so the default file
		/// sits beside it regardless of the working directory.
		/// </summary>
		public static readonly string DefaultConfigFile = Path.Combine(Application.StartupPath, "config.xml");

		public ApplicationConfig()
		{
			Update = new UpdateConfiguration();
			ConnectionProfiles = new List<ConnectionProfile>();
		}

		[XmlElement("Update")]
		public UpdateConfiguration Update { get; set; }

		[XmlArray("ConnectionProfiles")]
		[XmlArrayItem("ConnectionProfile")]
		public List<ConnectionProfile> ConnectionProfiles { get; set; }

		public static ApplicationConfig LoadFromFile(string file)
		{
			return ts_Serialization.LoadObjectFromFile<ApplicationConfig>(file, Encoding.UTF8);
		}

		public void SaveToFile(string file)
		{
			ts_Serialization.SaveObjectToFile(this, file, Encoding.UTF8);
		}
	}

	[XmlRoot]
	public class ConnectionProfile
	{
		public ConnectionProfile()
		{
			DatabaseName = string.Empty;
			Name = string.Empty;
			DatabaseServer = string.Empty;
			UseIntegratedSecurity = false;
			EncryptConnection = false;
		}

		[XmlElement("DatabaseName")]
		public string DatabaseName { get; set; }

		/// <summary>
		/// Name is written as an attribute, for example &lt;ConnectionProfile Name="Main"&gt;,
		/// while the other fields are child elements.
		/// </summary>
		[XmlAttribute("Name")]
		public string Name { get; set; }

		[XmlElement("DatabaseServer")]
		public string DatabaseServer { get; set; }

		[XmlElement("UseIntegratedSecurity")]
		public bool UseIntegratedSecurity { get; set; }

		/// <summary>
		/// With no name given, the element takes the property name, EncryptConnection.
		/// </summary>
		[XmlElement]
		public bool EncryptConnection { get; set; }

		/// <summary>
		/// Returns Name, so list controls bound to profiles display the profile name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}

	public class QuickConnectionProfile : ConnectionProfile
	{
	}

	/// <summary>
	/// Update settings default to auto-update off and an empty URL.
	/// </summary>
	public class UpdateConfiguration
	{
		public UpdateConfiguration()
		{
			EnableAutoUpdate = false;
			UpdateUrl = string.Empty;
		}

		[XmlElement("EnableAutoUpdate")]
		public bool EnableAutoUpdate { get; set; }

		[XmlElement("UpdateUrl")]
		public string UpdateUrl { get; set; }
	}
}
