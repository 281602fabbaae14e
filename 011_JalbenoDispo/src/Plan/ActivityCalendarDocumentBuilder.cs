using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// Builds the activity calendar. Its generator configuration makes the master plan's report
    /// settings over the same day-based plan, so the calendar prints the way the master plan does.
    /// </summary>
    [UsedImplicitly]
    public class ActivityCalendarDocumentBuilder : MasterPlanDocumentBuilder
    {
        public ActivityCalendarDocumentBuilder(IMessageService messageService,
            IColorService colorService,
            IActivityBasedPlanGeneratorService activityBasedPlanGeneratorService,
            IPlanPermissionsSettingsService planPermissionsSettingsService,
            IConverterConditionSerializerService conditionSerializerService,
            IDocumentOutputService dos)
            : base(messageService,
                colorService,
                activityBasedPlanGeneratorService,
                planPermissionsSettingsService,
                conditionSerializerService,
                dos)
        {
        }
    }
}
