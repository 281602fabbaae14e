using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces {
    /// <summary>
    /// IContractControl should be implemented by controls that are used for creating a new
    /// contract, that is: the contract has been created before, and the control assigns it
    /// its material (like position and person), or lets the user choose from candidates.
    /// </summary>
    public interface IContractControl {
        /// <summary>
        /// Gets or sets the contract that is to be handled by the page.
        /// </summary>
        ts_DataContract Contract { get; set; }

        /// <summary>
        /// If true, the page has been entered via the MAIN menutree and can assume
        /// full length lookups for the contract, otherwise only ids can be evaluated.
        /// </summary>
        bool IsContractEditable { get; set; }

        /// <summary>
        /// FinishEditing() should apply the new specifics (like PersonId and PositionId) to
        /// the contract, and at least raise the events that the control is ready to
        /// be left. In order to do this, it should execute pending data handler plumbing,
        /// especially ensure all changes are reported by invoking EndCurrentEdit().
        /// </summary>
        void FinishEditing();
    }
}
