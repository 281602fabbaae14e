using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core {
	public interface INewPlanSettings {

		/// <summary>
		/// The user's caption of the plan type.
		/// </summary>
		string Caption { get; }
 
		/// <summary>
		/// The user's description of the plan type.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// A custom user control with plan creating options.
		/// </summary>
		System.Windows.Forms.UserControl Control { get; }

		/// <summary>
		/// Creates a new plan and its settings (one instance of type ts_DataPlan and on of type tsDataPlanSettings)
		/// as specified by all information available in the environment.
		/// </summary>
		/// <returns>Whether creating the new plan was successfull.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		bool CreatePlanSettings(string name, string header,
		                               out string message);

		/// <summary>
		/// The out message comes first and the name second, the reverse of CreatePlanSettings, so
		/// check the argument order.
		/// </summary>
		bool ValidateSettings(out string message, string name);
	}
}
