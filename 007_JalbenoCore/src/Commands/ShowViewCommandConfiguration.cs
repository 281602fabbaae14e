/*
 * Configures a command that shows a view. ImplementingTypeName fixes the type that runs the
 * command, and Parameters passes it ViewId, Region and any ViewParameters as a dictionary with
 * case-insensitive keys. The dictionary is built on first access and then cached, so ViewId,
 * Region or ViewParameters set afterwards do not change it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands
{
	public class ShowViewCommandConfiguration : ICommandConfiguration
	{
		#region Fields

		private IDictionary<string, string> m_parameters;

		#endregion

		#region ICommandConfiguration-Member


		[Localizable(false)]
		public string Id { get; set; }

		public string ImplementingTypeName
		{
			get
			{
				return "Jalbeno.Core.Commands.ShowViewCommand, TelveTix.Forms";
			}
		}

		public string FeatureId { get; set; }


		public bool SupportsAutoStart { get; set; }


		public string AutoStartControllerTypeName { get; set; }

		public int AutoStartOrderIndex { get; set; }

		public int AutoStartDelay { get; set; }


		public IDictionary<string, string> Parameters
		{
			get
			{
				return m_parameters ?? (m_parameters = CreateParametersDictionary());
			}
		}

		#endregion

		#region Public Properties

		#region Public Properties



		[Localizable(false)]
		public string ViewId { get; set; }
		/// <summary>
		/// Gets or sets the name of the region where this view is placed.
		/// </summary>
		public string Region { get; set; }

		#endregion

		#endregion

		#region Non Public Members

		/// <summary>
		/// An empty ViewId or Region is left out. ViewParameters are written last, so an entry
		/// keyed "viewid" or "region", in any letter case, overwrites those values.
		/// </summary>
		private IDictionary<string, string> CreateParametersDictionary()
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (!String.IsNullOrEmpty(this.ViewId))
			{
				parameters["viewid"] = this.ViewId;
			}
			if (!String.IsNullOrEmpty(this.Region))
			{
				parameters["region"] = this.Region;
			}
			if (this.ViewParameters != null)
			{
				foreach(var tuple in ViewParameters)
				{
					parameters[tuple.Item1] = tuple.Item2;
				}
			}
			return parameters;
		}

		public IList<Tuple<string,string>> ViewParameters { get; set; }



		#endregion
	}
}
