/*
 * Row of one step in a travel step template, holding the step type, route, duration, notes and
 * position that a travel step can be set up from.
 */
namespace Jalbeno.DataClasses
{
    /// <summary>A step of a travel step template: type, route, duration and order (table TravelStepsTemplateSteps).</summary>
    [ts_Table("TravelStepTemplateStepId", "TravelStepsTemplateSteps", "TravelStepsTemplateStep")]
    public class ts_DataTravelStepsTemplateStep : ts_DataBase
    {
        public int TravelStepTemplateStepId => Get<int>("TravelStepTemplateStepId");
        public int TravelStepTemplateId { get => Get<int>("TravelStepTemplateId"); set => Set("TravelStepTemplateId", value); }
        /// <summary>
        /// Only the id is kept here; there is no navigation property, so look the type up through
        /// the data cache as ts_DataTravelStep.StepType does.
        /// </summary>
        public int TravelStepTypeId { get => Get<int>("TravelStepTypeId"); set => Set("TravelStepTypeId", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public string From { get => Get<string>("From"); set => Set("From", value); }
        public string Destination { get => Get<string>("Destination"); set => Set("Destination", value); }
        public short Duration { get => Get<short>("Duration"); set => Set("Duration", value); }
        public string Notes { get => Get<string>("Notes"); set => Set("Notes", value); }
    }
}
