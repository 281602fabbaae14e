/*
 * Holds one step of a TravelStepTemplate, typed by TravelStepTypeId, with a Sort value, an
 * optional route, an organisation and a Duration.
 */
namespace Jalbeno.Data.Models
{
    public partial class TravelStepsTemplateStep
    {
        public int TravelStepTemplateStepId { get; set; }
        public int TravelStepTypeId { get; set; }
        /// <summary>
        /// Nullable bool, so it has three states: true, false and unset.
        /// </summary>
        public bool? PayedByTravler { get; set; }
        public string Notes { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }
        public int Sort { get; set; }
        public int TravelStepTemplateId { get; set; }
        public int? ParentSort { get; set; }
        public string From { get; set; }
        public string Destination { get; set; }
        public int? OrganisationId { get; set; }
        public short Duration { get; set; }
        /// <summary>
        /// A parent step is recorded only through this id and ParentSort, both optional. No
        /// navigation property loads that parent.
        /// </summary>
        public int? ParentTravelStepTemplateStepId { get; set; }

        public virtual TravelStepTemplate TravelStepTemplate { get; set; }
        public virtual TravelStepType TravelStepType { get; set; }
    }
}
