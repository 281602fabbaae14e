using System;
using System.Collections.Generic;
using System.ComponentModel;

using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands
{
	/// <summary>
	/// Describes a command that opens a dialog. Its settings reach the dialog command only as
	/// string parameters.
	/// </summary>
	public class ShowDialogCommandConfiguration : ICommandConfiguration
	{
		private IDictionary<string, string> m_parameters;

		/// <summary>
		/// Creates a new <see cref="ShowDialogCommandConfiguration"/> instance.
		/// </summary>
		public ShowDialogCommandConfiguration()
		{
			this.ShowModal = true;
		}

		/// <summary>
		/// Gets or sets the unique identifier for the command.
		/// </summary>
		[Localizable(false)]
		public string Id { get; set; }

		/// <summary>
		/// Gets the name of the type that implements the command.
		/// </summary>
		public string ImplementingTypeName
		{
			get
			{
				return "Jalbeno.Core.Forms.Commands.ShowDialogCommand, TelveTix.Forms";
			}
		}

		/// <summary>
		/// Gets the named parameter values for the command.
		/// </summary>
		public IDictionary<string, string> Parameters
		{
			get
			{
				// The dictionary is built once, on first access. Changing the properties
				// afterwards does not change it.
				return m_parameters ?? (m_parameters = CreateParametersDictionary());
			}
		}



		/// <summary>
		/// Gets or sets the ID of the parent feature.
		/// </summary>
		public string FeatureId { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether the command supports auto-startup.
		/// </summary>
		public bool SupportsAutoStart { get; set; }

		/// <summary>
		/// Gets or sets the name of the type that implements the command's controller.
		/// </summary>
		public string AutoStartControllerTypeName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the zero-based ordering of invocation when this command is executed.
		/// </summary>
		public int AutoStartOrderIndex { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the time delay between command invocation
		/// and after the previous command's execution has finished.
		/// </summary>
		public int AutoStartDelay { get; set; }

		private IDictionary<string, string> CreateParametersDictionary()
		{
			// Keys ignore case. Entries are written in a fixed order, so DialogParameters
			// overwrite "dialogtype" and "showmodal" when their keys clash. The permission, role
			// and policy entries are written last and win over DialogParameters.
			Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

			if (!String.IsNullOrEmpty(this.DialogType))
			{
				parameters["dialogtype"] = this.DialogType;
			}
			// "showmodal" is always present. It holds the bool text "True" or "False", and the
			// default is True.
			parameters["showmodal"] = this.ShowModal.ToString();
			if (this.DialogParameters != null)
			{
				foreach(var tuple in DialogParameters)
				{
					parameters[tuple.Item1] = tuple.Item2;
				}
			}
			if (!String.IsNullOrEmpty(this.RequiredPermissions))
			{
				parameters["requiredpermissions"] = this.RequiredPermissions;
			}
			if (!String.IsNullOrEmpty(this.RequiredRoles))
			{
				parameters["requiredroles"] = this.RequiredRoles;
			}
			if (!String.IsNullOrEmpty(this.ViewSecurityPolicyType))
			{
				parameters["ViewSecurityPolicyType"] = this.ViewSecurityPolicyType;
			}
			return parameters;
		}

		public string RequiredRoles { get; set; }

		[Localizable(false)]
		public string ViewSecurityPolicyType { get; set; }

		public IList<Tuple<string,string>> DialogParameters { get; set; }

		[Localizable(false)]
		public string DialogType { get; set; }

		public bool ShowModal { get; set; }

		[Localizable(false)]
		public string RequiredPermissions { get; set; }
	}
}
