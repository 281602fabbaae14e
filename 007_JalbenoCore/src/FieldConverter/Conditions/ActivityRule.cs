/*
 * Holds the criteria an activity filter tests, serialized to XML and edited in the property grid
 * through the attribute metadata. Each collection is created in the constructor, so the checks can
 * read Count without null tests, and an empty one means that criterion is not applied. Stages are
 * stored as node names and resolved to location objects on first read of Stages, with the result
 * cached until StageNodes is assigned again. ActivityCondition.CheckCondition reads these members
 * in order and returns Negate on the first failing criterion, or its opposite when all pass;
 * ToString summarizes the non-empty criteria.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Conditions
{
    public class ActivityRule : ConditionRule
    {
        /// <summary>
        /// ActivityTypeIds and ActivityStatusesIds are declared as List&lt;int&gt; but receive
        /// CollectionWithFunctions&lt;int&gt; instances, each given two functions mapping an item
        /// to its text.
        /// </summary>
        public ActivityRule()
        {
            ActivityTypeIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString());
            GenreIds = new CollectionWithFunctions<string>(a => a, a => a);
            Categories = new CollectionWithFunctions<ActivityTypeCategory>();
            States = new CollectionWithFunctions<ts_AuffStatus>();
            ActivityStatusesIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString());
        }

        [LocalizedCategory("RuleCategoryCaption")]
        [LocalizedDisplayName("ActivityTypesCaption")]
        [Editor("Jalbeno.Core.Forms.UiEditors.ActivityTypeUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        [XmlElement("ActivityTypes")]
        public List<int> ActivityTypeIds { get; set; }

        [LocalizedCategory("RuleCategoryCaption")]
        [LocalizedDisplayName("genreCaption")]
        [Editor("Jalbeno.Core.Forms.UiEditors.BranchGenreUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        [XmlElement("Genres")]
        public CollectionWithFunctions<string> GenreIds { get; set; }

        /// <summary>
        /// Names of the stage nodes as stored in XML; Stages turns them into location objects.
        /// </summary>
        private List<string> m_stageNods;
        /// <summary>
        /// False until Stages has resolved the current StageNodes; the StageNodes setter clears it.
        /// </summary>
        private bool m_stageObjectsInitialized;
        private HashSet<ts_DataLocation> m_stages;

        [LocalizedCategory("RuleCategoryCaption")]
        [LocalizedDisplayName("ActivityRule_StagesCaption")]
        [Editor("Jalbeno.Core.Forms.UiEditors.StageTreeUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        [XmlElement("StageNodes")]
        public List<string> StageNodes
        {
            get => m_stageNods;
            set
            {
                // Assigning a new list clears the cache so the next read of Stages resolves again;
                // changing the existing list in place does not, and Stages keeps its earlier
                // result.
                m_stageNods = value;
                m_stageObjectsInitialized = false;
            }
        }

        [LocalizedDisplayName("Categories")]
        [LocalizedCategory("RuleCategoryCaption")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ts_Category>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ts_Category>, TS_Framework.Forms")]
        [XmlElement("Categories")]
        public CollectionWithFunctions<ActivityTypeCategory> Categories { get; set; }

        /// <summary>
        /// Read by the following-performance check, which applies only to performance activity
        /// types and treats the first performance seen for each production as not matching.
        /// </summary>
        [LocalizedDisplayName("ActivityRule_OnFollowingPerformances_DisplayName")]
        [LocalizedCategory("RuleCategoryCaption")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool OnFollowingPerformances { get; set; }

        [LocalizedCategory("RuleCategoryCaption")]
        [LocalizedDisplayName("ActivityStatesCaption")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ts_AuffStatus>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ts_AuffStatus>, TS_Framework.Forms")]
        [XmlElement("ActivityStates")]
        public CollectionWithFunctions<ts_AuffStatus> States { get; set; }

        [LocalizedCategory("RuleCategoryCaption")]
        [LocalizedDisplayName("ActivityRule_ActivityStatusesCaption")]
        [Editor("Jalbeno.Core.Forms.UiEditors.ActivityStatusUiEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        [XmlElement("ActivityStatuses")]
        public List<int> ActivityStatusesIds { get; set; }

        /// <summary>
        /// Inverts the whole rule: a failing criterion yields Negate and a full match yields its
        /// opposite, so with this set the rule matches activities that miss at least one criterion.
        /// </summary>
        [LocalizedDisplayName("ActivityRule_NegateActivityFilter_DisplayName")]
        [LocalizedDescription("ActivityRule_NegateActivityFilter_Description")]
        [LocalizedCategory("NegateRuleCategoryCaption")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool Negate { get; set; }

        [CanBeNull]
        [XmlIgnore]
        [Browsable(false)]
        public HashSet<ts_DataLocation> Stages
        {
            get
            {
                if (m_stageObjectsInitialized)
                {
                    return m_stages;
                }
                // The flag is set before resolving, so a lookup that yields null is cached and not
                // retried until StageNodes is assigned.
                m_stageObjectsInitialized = true;

                if (StageNodes != null && StageNodes.Count > 0)
                {
                    var stages = TreeViewHelper.GetStagesByNames(StageNodes, true, false);
                    // An empty or null lookup result is stored as null, which CheckCondition takes
                    // as no stage restriction; names that match no stage therefore leave the rule
                    // unfiltered by stage.
                    return m_stages = stages != null && stages.Count > 0 ? stages.ToHashSet() : null;
                }
                return m_stages = null;
            }
        }

        /// <summary>
        /// Lists only active criteria, starting with the negation text when Negate is set. Reading
        /// Stages here triggers stage resolution, and the count shown is that of resolved stages,
        /// not of stored names.
        /// </summary>
        public override string ToString()
        {
            var s = string.Empty;
            if (Negate)
            {
                s = Properties.Resources.ActivityCondition_Negate_ToString;
            }
            if (ActivityTypeIds.Count > 0)
            {
                s = s.Add(string.Format(Properties.Resources.ActivityTypesOutputListStringFormat, ActivityTypeIds.Count), " ");
            }
            if (Stages != null)
            {
                s = s.Add(string.Format(Properties.Resources.StageOutputListStringFormat, Stages.Count), " ");
            }
            if (GenreIds.Count > 0)
            {
                s = s.Add(string.Format(Properties.Resources.GenreOutputListStringFormat, GenreIds.Count), " ");
            }
            if (Categories.Count > 0)
            {
                s = s.Add(string.Format(Properties.Resources.CategoriesOutputListStringFormat, Categories.Count), " ");
            }
            if (OnFollowingPerformances)
            {
                s = s.Add(Resources.ActivityRule_OnFollowingPerformances_DisplayName, " ");
            }
            if (States.Count > 0)
            {
                s = s.Add(string.Format(Properties.Resources.ActivtyStatesOutputListStringFormat, States.Count), " ");
            }
            if (ActivityStatusesIds.Count > 0)
            {
                s = s.Add(string.Format(Resources.ActivityRule_ToString_ActivityStatusesIds, ActivityStatusesIds.Count), " ");
            }

            return s;
        }
    }
}
