namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A part of an activity's section that is one scene of a time-flow entry.</summary>
    public class ScenePart : ActivitySectionPart
    {
        public ScenePart(ts_DataProductionTimeFlow timeFlow, ts_DataScene scene) : base(timeFlow) { Scene = scene; }

        public ts_DataScene Scene { get; }
    }
}
