using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The scenes of a time flow section, in their order.</summary>
    public class SceneList : List<ts_DataScene>
    {
        public SceneList() { }
        public SceneList(IEnumerable<ts_DataScene> scenes) : base(scenes) { }
    }
}
