using System;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>One entry of a production's time flow as part of an activity's section; equal parts name the same entry.</summary>
    public class ActivitySectionPart : IEquatable<ActivitySectionPart>
    {
        public ActivitySectionPart(ts_DataProductionTimeFlow timeFlow) { TimeFlow = timeFlow; }

        public ts_DataProductionTimeFlow TimeFlow { get; }
        public int ProductionTimeFlowId => TimeFlow.ProductionTimeFlowId;
        /// <summary>The production that plays the part: the child production of a part entry, else the flow's own production.</summary>
        public ts_DataProduction EffectiveProduction => TimeFlow.ChildProductionId != null ? TimeFlow.ChildProduction : TimeFlow.Production;

        public bool Equals(ActivitySectionPart other) => other != null && other.ProductionTimeFlowId == ProductionTimeFlowId;
        public override bool Equals(object obj) => Equals(obj as ActivitySectionPart);
        public override int GetHashCode() => ProductionTimeFlowId;
        public override string ToString() => TimeFlow.NameOrContent;
    }
}
