using System.Collections.Generic;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core.Services
{
    public partial class PlanService
    {
        /// <summary>
        /// An image field gives its image (null when none results); any other content gives its text elements.
        /// </summary>
        public IList<IElement> CreateElements<T>(IPlanContent content, IConverter<T> converter, TsDocument doc, IPlanGeneratorExtender extender, IPlan plan)
        {
            if (CreateImageElement(doc, converter, content, out IElement imageElement))
            {
                return imageElement == null ? null : new[] { imageElement };
            }

            return CreateTextElements(doc, converter, extender, plan, content);
        }

        /// <summary>
        /// The format text around the value prints when the field gave a value, or also for an empty one when the
        /// content's chars do not depend on it (CharsNotContentAddicted).
        /// </summary>
        private static bool OutputAdditionalChars(string displayText, IPlanContent content, bool isFormatResult)
        {
            if (!isFormatResult)
            {
                return false;
            }

            return content.CharsNotContentAddicted || !string.IsNullOrEmpty(displayText);
        }
    }
}
