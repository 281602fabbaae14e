/*
 * Builds a plan document from an activity-based plan object by copying page layout from the plan
 * settings onto a TsDocument, adding a header, optional additional body data and a footer through
 * the generator service, and resolving condition objects for the layout fields. Derived classes
 * supply converters through GetDocumentConverter and GetConverterWithPlanConditions and write the
 * body in InternalFillDoc. The header, body-data and footer steps each fetch a converter from
 * GetDocumentConverter and call Reset on it before passing it to the generator service. Progress
 * goes out through ProgressChanged, and Cancel only sets the protected m_cancel flag, which
 * derived classes can read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Plan;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Conditions;

namespace Jalbeno.Core.PlanGenerator
{
    public abstract partial class ActivityBasedPlanDocumentBuilderBase : IDocumentBuilder<ts_DataActivityBasedPlanBase>
    {
        private readonly IConverterConditionSerializerService m_conditionSerializerService;
        private readonly IMessageService m_messageService;

        /// <summary>
        /// Produces the header, additional body data and footer content that the Create methods
        /// below add to the document.
        /// </summary>
        protected readonly IActivityBasedPlanGeneratorService m_activityBasedPlanGeneratorService;
        protected readonly IDocumentOutputService m_dos;

        /// <summary>
        /// If true, cancel current job
        /// </summary>
        protected bool m_cancel;

        public event StatusChangedEventHandler ProgressChanged;

        protected ActivityBasedPlanDocumentBuilderBase(
            [NotNull] IMessageService messageService,
            [NotNull] IActivityBasedPlanGeneratorService activityBasedPlanGeneratorService,
            IConverterConditionSerializerService conditionSerializerService,
            IDocumentOutputService dos)
        {
            m_messageService = messageService;
            m_activityBasedPlanGeneratorService = activityBasedPlanGeneratorService;
            m_conditionSerializerService = conditionSerializerService;
            m_dos = dos;
        }

        /// <summary>
        /// Cancel the current job
        /// </summary>
        public void Cancel()
        {
            // Only sets the flag and stops nothing by itself; nothing in this class clears it
            // again.
            m_cancel = true;
        }

        #region OnStatusChanged
        protected void OnStatusChanged(int percent, string statusInfo)
        {
            // The null-conditional call makes raising the event a no-op when nobody has
            // subscribed; the third constructor argument is always null here.
            ProgressChanged?.Invoke(this, new StatusChangedEventArgs(statusInfo, percent, null));
        }
        #endregion

        #region CreateHeader

        /// <summary>
        ///     Sets up Header for document
        /// </summary>
        /// <param name="doc">Document to set up</param>
        /// <param name="plan">Object containing the header settings</param>
        private void CreateHeader([NotNull] TsDocument doc, ts_DataActivityBasedPlanBase plan, object settings, Dictionary<string, object> settingsDic)
        {
            // A document built on a template stream gets no generated header, and no converter is
            // fetched or reset for it.
            if (doc.HasTemplateStream)
            {
                return;
            }

            // Only the header converter is given settingsDic, assigned before Reset; the body-data
            // and footer steps ignore their settingsDic parameter.
            var converter = GetDocumentConverter(plan, settings);
            converter.SettingsDictionary = settingsDic;
            converter.Reset();
            doc.Elements.Add(m_activityBasedPlanGeneratorService.CreateDocumentHeader(plan, doc, converter));
        }

        /// <summary>
        ///     Sets up the additional body data field. This will be placed underneath the table if the additional body data
        ///     element is enables in the plan settings
        /// </summary>>
        /// <param name="doc">Document to set up</param>
        /// <param name="plan">Object containing the header settings</param>
        private void CreateAdditionalBodyData(TsDocument doc, ts_DataActivityBasedPlanBase plan, object settings, Dictionary<string, object> settingsDic)
        {
            // When AddAdditionalBodyData is false, nothing is added and no converter is requested.
            if (!plan.PlanSettings.AddAdditionalBodyData)
            {
                return;
            }

            var converter = GetDocumentConverter(plan, settings);
            converter.Reset();
            doc.Elements.Add(m_activityBasedPlanGeneratorService.CreateDocumentAdditionalBodyData(plan, doc, converter));
        }

        /// <summary>
        ///     Sets up Footer for document
        /// </summary>
        /// <param name="doc">Document to set up</param>
        /// <param name="plan">Object containing the footer settings</param>
        private void CreateFooter(TsDocument doc, ts_DataActivityBasedPlanBase plan, object settings, Dictionary<string, object> settingsDic)
        {
            // The footer step always runs; the generator service changes doc.Footer directly
            // instead of returning an element to add.
            var converter = GetDocumentConverter(plan, settings);
            converter.Reset();
            m_activityBasedPlanGeneratorService.CreateDocumentFooter(plan, converter, doc);
        }

        #endregion

        #region Configure

        /// <summary>
        ///     Configures several of the setting for this utility
        /// </summary>
        private void Configure([NotNull] ts_DataActivityBasedPlanBase planObject)
        {
            // Visits the layout fields of every plan column. Each one ends with either
            // deserialized conditions or null. It gets null when ContentPath is blank or
            // whitespace, when Condition is null or empty, when no converter is returned, or when
            // the converter has no condition type for the path. A null here makes CreateContent
            // ask the plan service for conditions instead.
            foreach (var field in planObject.PlanCols.SelectMany(n => n.Layout))
            {
                if (string.IsNullOrWhiteSpace(field.ContentPath) || string.IsNullOrEmpty(field.Condition))
                {
                    field.ConditionObjects = null;
                    continue;
                }
                var converter = GetConverterWithPlanConditions(field);

                if (converter == null)
                {
                    field.ConditionObjects = null;
                    continue;
                }

                var type = converter.GetConditionType(field.ContentPath);
                if (type == null)
                {
                    field.ConditionObjects = null;
                    continue;
                }

                // The deserialized object is cast directly, so a result that is not an
                // ICollection<ICondition> throws InvalidCastException rather than yielding null.
                field.ConditionObjects =
                    (ICollection<ICondition>)m_conditionSerializerService.GetSettingsObject(field.Condition, type);
            }
        }
        #endregion

        private void SetupDocument(
            [NotNull] TsDocument doc,
            [NotNull] ts_DataActivityBasedPlanBase planObject,
            object settings,
            Dictionary<string, object> settingsDic)
        {
            // Template page settings apply only when both a template is set and the plan asks for
            // them. For example, TemplateId 0 with UsePageSettingsFromTemplate true still gives
            // false. The explicit values below are assigned either way.
            var useTemplatePageSettings = planObject.TemplateId != 0 && planObject.PlanSettings.UsePageSettingsFromTemplate;
            doc.UseMarginsFromTemplate = useTemplatePageSettings;
            doc.UseLandscapeFromTemplate = useTemplatePageSettings;
            doc.UsePaperKindFromTemplate = useTemplatePageSettings;

            doc.OneLinePerTextElement = false;
            doc.Landscape = planObject.PlanSettings.PageSettings.LandScape;
            doc.PageMargins.Bottom = planObject.PlanSettings.PageSettings.Margins.Bottom;
            doc.PageMargins.Top = planObject.PlanSettings.PageSettings.Margins.Top;
            doc.PageMargins.Left = planObject.PlanSettings.PageSettings.Margins.Left;
            doc.PageMargins.Right = planObject.PlanSettings.PageSettings.Margins.Right;
            doc.PaperKind = planObject.PlanSettings.PageSettings.PaperKind;

            // Mail merge receives its own converter from a separate GetDocumentConverter call,
            // distinct from the ones used for header, body data and footer.
            doc.MailMergeOptions = new TsDocumentMailMergeOptions
            {
                FieldConverter = GetDocumentConverter(planObject, settings),
            };

            doc.UseDefaultFooterInTemplate = planObject.PlanSettings.UseDefaultFooter;
        }

        protected abstract void InternalFillDoc(TsDocument doc, ts_DataActivityBasedPlanBase plan, object settings, Dictionary<string, object> settingsDic);

        /// <summary>
        /// Callers in this class use the result without null checks, so implementations must return
        /// an instance.
        /// </summary>
        [NotNull]
        protected abstract IConverter GetDocumentConverter(ts_DataActivityBasedPlanBase plan, object settings);

        /// <summary>
        /// Should return a converter object with the proper conditions
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        protected abstract IConverter GetConverterWithPlanConditions(ts_DataPlanColumnContent field);
    }
}
