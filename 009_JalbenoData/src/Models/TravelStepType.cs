/*
 * Describes a kind of travel step, with optional default start and end times, and lists the travel
 * steps and template steps that use it. Both lists start empty.
 */
namespace Jalbeno.Data.Models
{
    public partial class TravelStepType
    {
        public int TravelStepTypeId { get; set; }
        public string Name { get; set; }
        public int TravelStep { get; set; }
        public DateTime Lm { get; set; }
        public int Um { get; set; }
        public DateTime Lc { get; set; }
        public int Uc { get; set; }
        public TimeOnly? DefaultStartTime { get; set; }
        public TimeOnly? DefaultEndTime { get; set; }

        public virtual ICollection<TravelStep> TravelSteps { get; set; } = new List<TravelStep>();
        public virtual ICollection<TravelStepsTemplateStep> TravelStepsTemplateSteps { get; set; } = new List<TravelStepsTemplateStep>();
    }
}
