using System.ComponentModel;
using System.Windows.Forms;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces {
	/// <summary>
	/// IContractDetailsPage should be implemented by controls that are to be part of the contract detail navigator.
	/// These pages need in turn to implement IContractControl.
	/// </summary>
	public interface IContractDetailsPage {

		/// <summary>
		/// Gets the user caption of the page. The caption should not be shortened for placement on narrow tabs.
		/// </summary>
		[NotNull]
		[LocalizationRequired]
		string Caption { get; }

		/// <summary>
		/// Gets the user control that shows the page.
		/// </summary>
		[NotNull]
		UserControl PageControl { get; }

		/// <summary>
		/// Gets or sets the contract that is to be handled by the page.
		/// </summary>
		ts_DataContract Contract { get; set; }

		/// <summary>
		/// if True, the page has been entered via the MAIN menutree and can assume
		/// full length lookups of the contract, otherwise only ids can be evaluated.
		/// </summary>
		bool IsContractEditable { get; set; }

		/// <summary>
		/// Setting args.Cancel to true lets a page ask that the closing be stopped.
		/// </summary>
		void OnBeforeClosing(CancelEventArgs args);

		/// <summary>
		/// This returns void, so unlike OnBeforeClosing it gives no way to stop the save.
		/// </summary>
		void BeforeSaving();

		void RequestRefresh();
		void Refresh();
	}
}
