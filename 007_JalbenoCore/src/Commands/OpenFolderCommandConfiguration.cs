/*
 * Configuration for OpenFolderCommand: the implementing type name is fixed, and Parameters is
 * built from Folder each time it is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalbeno.Core.Commands
{
	public class OpenFolderCommandConfiguration : ICommandConfiguration
	{
		#region ICommandConfiguration Members

		[Localizable(false)]
		public string Id { get; set; }

		public string ImplementingTypeName
		{
			get { return "Jalbeno.Core.Commands.OpenFolderCommand, TelveTix"; }
		}

		public IDictionary<string, string> Parameters
		{
			// A new dictionary is built on every read, so entries added to it are lost; set Folder
			// instead. The value is null when Folder is unset.
			get { return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {{"folder", Folder}}; }
		}

		public string FeatureId { get; set; }
		public string Folder { get; set; }
		public bool SupportsAutoStart { get; set; }
		public string AutoStartControllerTypeName { get; set; }
		public int AutoStartOrderIndex { get; set; }
		public int AutoStartDelay { get; set; }

		#endregion
	}
}
