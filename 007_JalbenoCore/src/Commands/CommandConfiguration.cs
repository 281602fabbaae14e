/*
 * Settable description of one command: its id, the type name used to create it, an optional
 * feature gate, auto-start options and string parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalbeno.Core.Commands
{
	public class CommandConfiguration : ICommandConfiguration
	{
		private IDictionary<string, string> m_parameters;

		#region ICommandConfiguration Members

		[Localizable(false)]
		public string Id { get; set; }

		[Localizable(false)]
		public string ImplementingTypeName { get; set; }

		public IDictionary<string, string> Parameters
		{
			// The dictionary is created on first read and ignores key case, so "Folder" and
			// "folder" find the same entry; a dictionary assigned through the setter keeps its own
			// comparer.
			get { return m_parameters ?? (m_parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)); }
			set { m_parameters = value; }
		}

		public string FeatureId { get; set; }
		public bool SupportsAutoStart { get; set; }
		public string AutoStartControllerTypeName { get; set; }
		public int AutoStartOrderIndex { get; set; }
		public int AutoStartDelay { get; set; }

		#endregion
	}
}
