using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
    /// <summary>
    /// A timed section of an activity with the cast who play in it: a casted scene (Section), or the whole activity
    /// (Section null) for the cast who play in no casted scene.
    /// </summary>
    public class ActivityTimeSection
    {
        private bool m_noTimes;

        public ActivityTimeSection(ts_DataActivity activity, IActivityContentDescriptor section, IEnumerable<ICast> cast)
        {
            Activity = activity;
            Section = section;
            Cast = cast.ToList();
        }

        public ts_DataActivity Activity { get; }
        public IActivityContentDescriptor Section { get; }
        public IList<ICast> Cast { get; }

        public DateTime Start => Section?.Start ?? Activity.Start;
        public DateTime End => Section?.End ?? Activity.End;
        public string StartString => Start.ToString("t");
        public string EndString => End.ToString("t");
        /// <summary>The cast text of the section, set by the field that prints it.</summary>
        public string PositionText { get; set; }
        public bool? InAddition => Section?.InAddition;
        /// <summary>The section's instructions.</summary>
        public string TextTemplate => Section?.InstructionNotes;

        /// <summary>"start - end"; empty after NoTimes.</summary>
        public string Times() => m_noTimes ? string.Empty : StartString + " - " + EndString;

        /// <summary>Hides the section's times (Times gives an empty text).</summary>
        public void NoTimes() => m_noTimes = true;

        /// <summary>
        /// The activity's casted scenes in time order, each with the cast of the modules whose roles play (not silent) in
        /// it; the remaining cast in a leading section over the whole activity (left out when empty, unless there are no
        /// scenes). sortByUs orders each section's cast by role position and cast order.
        /// </summary>
        public static IEnumerable<ActivityTimeSection> GetSections(ts_DataActivity activity, IEnumerable<ICast> cast, IList<ts_Module> modules, bool sortByUs)
        {
            var castList = cast.ToList();
            Func<IEnumerable<ICast>, IEnumerable<ICast>> order = c => sortByUs ? c.OrderBy(n => n.Role?.Pos).ThenBy(n => n.CastOrderIndex) : c;
            var sections = new List<ActivityTimeSection>();
            var placed = new HashSet<ICast>();
            foreach (var scene in activity.CastedScenes.OrderBy(s => s.StartOffsetMinutes))
            {
                var roleIds = scene.Content.Parts.SelectMany(p => p.TimeFlow.Scenes).SelectMany(s => s.RoleScenes.Where(r => !r.IsSilent)).Select(r => r.RoleId).ToHashSet();
                var sceneCast = castList.Where(c => c.Role != null && roleIds.Contains(c.Role.RoleId) && modules.Contains(c.Role.OwnerGroup?.Modul ?? ts_Module.None)).ToList();
                placed.UnionWith(sceneCast);
                sections.Add(new ActivityTimeSection(activity, scene, order(sceneCast)));
            }
            var rest = castList.Where(c => !placed.Contains(c)).ToList();
            if (rest.Count > 0 || sections.Count == 0)
                sections.Insert(0, new ActivityTimeSection(activity, null, order(rest)));
            return sections;
        }
    }
}
