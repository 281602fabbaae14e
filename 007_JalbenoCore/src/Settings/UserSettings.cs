/*
 * Holds the user's connection profiles, the name of the selected profile and the UI culture, and
 * reads and writes them as XML through its own IXmlSerializable code. LoadFromFile and SaveToFile
 * use ts_Serialization with UTF-8, and saving first creates the target folder if it is missing.
 * Writing always produces version 2. Reading accepts a version 2 document or an older layout
 * without a Version element, in which a single connection becomes the selected profile.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Settings
{
	[XmlRoot("Settings")]
	public class UserSettings : IXmlSerializable
	{
		/// <summary>
		/// Standard file paths, set by the static constructor before the class is first used.
		/// </summary>
		public static string DefaultSettingsFile;
		public static string DefaultOldSettingsFile;
		public static string QuickConnectionsSettingsFile;
		public static string ExceptionReportDialogSettingsFile;
		/// <summary>
		/// Keyed by each setting's Profile; while reading, a later entry with the same profile
		/// replaces an earlier one.
		/// </summary>
		private IDictionary<string, ConnectionSetting> m_connectionSettings;
		/// <summary>
		/// Every path sits in a "Jalbeno" folder; only DefaultOldSettingsFile uses the local rather
		/// than the roaming application data folder.
		/// </summary>
		static UserSettings()
		{
			DefaultOldSettingsFile = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Jalbeno"), "settings.xml");
			DefaultSettingsFile = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalbeno"), "settings.xml");
			QuickConnectionsSettingsFile = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalbeno"), "QuickConnections.json");
			ExceptionReportDialogSettingsFile = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalbeno"), "ExceptionReport.json");
		}

		public UserSettings()
		{
			this.m_connectionSettings = new Dictionary<string, ConnectionSetting>();
			this.SelectedSetting = string.Empty;
			this.UICulture = string.Empty;
		}

		public string SelectedSetting
		{
			get;
			set;
		}

		public IDictionary<string, ConnectionSetting> ConnectionSettings
		{
			get
			{
				return this.m_connectionSettings;
			}
		}

		public string UICulture
		{
			get;
			set;
		}

		public static UserSettings LoadFromFile(string file)
		{
			return ts_Serialization.LoadObjectFromFile<UserSettings>(file, System.Text.Encoding.UTF8);
		}

		public void SaveToFile(string file)
		{
			string directoryName = System.IO.Path.GetDirectoryName(file);
			// A bare file name gives an empty directory name, and then no folder is created.
			if (directoryName != string.Empty && !System.IO.Directory.Exists(directoryName))
			{
				System.IO.Directory.CreateDirectory(directoryName);
			}
			ts_Serialization.SaveObjectToFile(this, file, System.Text.Encoding.UTF8);
		}

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads past the root element; an empty root keeps the defaults. If the first child is not
		/// Version, the rest is read as version 1; a Version other than 2 reads no further content
		/// before the closing element is consumed.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			// IsEmptyElement has to be read before ReadStartElement moves past the element,
			// because a self-closing Settings element has no end element to read.
			bool isEmptyElement = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (isEmptyElement)
			{
				return;
			}
			reader.MoveToContent();
			if (reader.LocalName != "Version")
			{
				ReadVersion1XML(reader);
			}
			else
			{
				int result;
				if (int.TryParse(reader.ReadElementString("Version"), out result) && result == 2)
				{
					ReadVersion2XML(reader);
				}
			}
			reader.ReadEndElement();
		}

		/// <summary>
		/// Expects ConnectionSettings and then UICulture, each optional but in that order.
		/// SelectedSetting is read from the attribute before the start tag is consumed, unknown
		/// children are skipped, and the dictionary is replaced only when the element has children.
		/// </summary>
		private void ReadVersion2XML(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ConnectionSettings")
			{
				this.SelectedSetting = reader.GetAttribute("SelectedSetting");
				bool isEmptyElement = reader.IsEmptyElement;
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					// Replaced rather than cleared, so entries that existed before reading are
					// dropped.
					this.m_connectionSettings = new Dictionary<string, ConnectionSetting>();
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "ConnectionSetting")
						{
							ConnectionSetting connectionSetting = new ConnectionSetting();
							connectionSetting.ReadXml(reader);
							this.m_connectionSettings[connectionSetting.Profile] = connectionSetting;
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "UICulture")
			{
				this.UICulture = reader.ReadElementString("UICulture");
			}
		}

		/// <summary>
		/// Older layout: one Connection element is read as a ConnectionSetting, and its Profile
		/// becomes both the key and the selected setting; an optional UICulture follows.
		/// </summary>
		private void ReadVersion1XML(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Connection")
			{
				ConnectionSetting connectionSetting = new ConnectionSetting();
				connectionSetting.ReadXml(reader);
				this.m_connectionSettings[connectionSetting.Profile] = connectionSetting;
				this.SelectedSetting = connectionSetting.Profile;
			}
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "UICulture")
			{
				this.UICulture = reader.ReadElementString("UICulture");
			}
		}

		/// <summary>
		/// Matches ReadVersion2XML: Version 2 comes first so that reading takes the version-2 path,
		/// then every connection in its own ConnectionSetting element, then UICulture. The
		/// serializer writes the root element, not this method.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteElementString("Version", "2");
			writer.WriteStartElement("ConnectionSettings");
			writer.WriteAttributeString("SelectedSetting", this.SelectedSetting);
			foreach (KeyValuePair<string, ConnectionSetting> current in this.ConnectionSettings)
			{
				// The dictionary key is not written; reading keys the entry by its Profile again.
				writer.WriteStartElement("ConnectionSetting");
				current.Value.WriteXml(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteElementString("UICulture", this.UICulture);
		}
	}
}
