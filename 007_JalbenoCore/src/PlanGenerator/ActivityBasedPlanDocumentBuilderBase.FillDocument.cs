using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core.PlanGenerator
{
    public abstract partial class ActivityBasedPlanDocumentBuilderBase
    {
        /// <summary>
        /// Fills the document with the plan: page setup, header, the subclass's content, the additional body data
        /// underneath it and the footer.
        /// </summary>
        public void FillDocument(TsDocument doc, ts_DataActivityBasedPlanBase plan, object settings)
        {
            m_cancel = false;
            var settingsDic = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            Configure(plan);
            SetupDocument(doc, plan, settings, settingsDic);
            CreateHeader(doc, plan, settings, settingsDic);
            InternalFillDoc(doc, plan, settings, settingsDic);
            if (m_cancel)
            {
                return;
            }

            CreateAdditionalBodyData(doc, plan, settings, settingsDic);
            CreateFooter(doc, plan, settings, settingsDic);
        }
    }
}
