/*
 * Names a travel step template whose steps are the TravelStepsTemplateStep rows in
 * TravelStepsTemplateSteps, which starts as an empty list.
 */
namespace Jalbeno.Data.Models
{
    public partial class TravelStepTemplate
    {
        public int TravelStepTemplateId { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }

        public virtual ICollection<TravelStepsTemplateStep> TravelStepsTemplateSteps { get; set; } = new List<TravelStepsTemplateStep>();
    }
}
