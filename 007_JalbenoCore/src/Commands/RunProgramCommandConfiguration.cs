/*
 * Configuration for a RunProgramCommand type whose type name is fixed, with its single optional
 * "filename" parameter taken from FileName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalbeno.Core.Commands
{
	public class RunProgramCommandConfiguration : ICommandConfiguration
	{
		#region ICommandConfiguration Members

		[Localizable(false)]
		public string Id { get; set; }

		public string ImplementingTypeName
		{
			get { return "Jalbeno.Core.Forms.Commands.RunProgramCommand, TelveTix.Forms"; }
		}

		public IDictionary<string, string> Parameters
		{
			get
			{
				// A null or empty FileName gives an empty dictionary, so the command sees no
				// "filename" key at all, not an empty value.
				if (string.IsNullOrEmpty(FileName))
				{
					return new Dictionary<string, string>(0, StringComparer.OrdinalIgnoreCase);
				}
				return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "filename", FileName } };
			}
		}

		public string FeatureId { get; set; }
		public bool SupportsAutoStart { get; set; }
		public string AutoStartControllerTypeName { get; set; }
		public int AutoStartOrderIndex { get; set; }
		public int AutoStartDelay { get; set; }

		#endregion

		[Localizable(false)]
		public string FileName { get; set; }
	}
}
