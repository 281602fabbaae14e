/*
 * Builds document elements for plan content cells. Text elements come from a converter value
 * placed into the content's format template; image elements come from a converter image stream.
 * GetContentFormat builds the text format by calling the plan generator extender in order: the
 * before-conditions format, then the content's conditions followed by the extra ones, then the
 * after-conditions format, which it turns into a TsFormat. The injected serializer service and
 * converter context are used only to read image settings and fetch image streams.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core.Services
{
    [UsedImplicitly]
    public partial class PlanService : IPlanService
    {
        private readonly IConverterFieldSettingsSerializerService m_converterFieldSettingsSerializerService;
        private readonly IConverterContext m_converterContext;

        public PlanService(IConverterFieldSettingsSerializerService converterFieldSettingsSerializerService, IConverterContext converterContext)
        {
            m_converterContext = converterContext;
            m_converterFieldSettingsSerializerService = converterFieldSettingsSerializerService;
        }
        #region element create

        /// <summary>
        /// Erstellt aus Textinhalt ein oder mehrere Elemente.
        /// </summary>
        [CanBeNull]
        private static IList<IElement> CreateTextElements<T>(TsDocument doc, IConverter<T> converter, IPlanGeneratorExtender extender, IPlan plan, IPlanContent content)
        {
            var text = new StringBuilder();

            // Both the success flag and the display text go to OutputAdditionalChars, which
            // decides whether the format template is written at all.
            bool isFormatResult = converter.GetValue(content.ContentPath, out string displayText, string.Empty, content.ContentSettings);
            if (OutputAdditionalChars(displayText, content, isFormatResult))
            {

                // Replaces every "[value]", in any case, with the display text, or with empty text
                // when it is null. For example, "Dir: [VALUE]" with "A" gives "Dir: A". The
                // evaluator lambda keeps "$" in the text from being read as a substitution
                // pattern.
                text = text.Append(Regex.Replace(content.ContentFormat, @"\[value\]", m => displayText ?? string.Empty, RegexOptions.IgnoreCase));
            }

            // Conditions der conditionby=1 am Ende anhängen. Eventuelle Formatierungen der Conditionby=1 bleiben 
            // im Gegensatz zu incond nur aneinandergehängt außer toupper, ...
            text = content.Conditions.Where(condition => condition != null && !string.IsNullOrEmpty(condition.Rule.SearchText)).
                Aggregate(text, (current, condition) => current.Replace(condition.Rule.SearchText, condition.AlternateText));

            // An empty result, for example from a suppressed template with no matching conditions,
            // gives null instead of an empty element.
            string str = text.ToString();
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            // The format is computed for the converter's current item, so the extender's type
            // checks look at that object.
            var contentFormat = GetContentFormat(converter.CurrentItem, plan, content, extender);
            // HTML content can become several elements; plain text always becomes exactly one.
            return content.ContainsHtml
                ? CreateFormattedContentElement(str, contentFormat, doc)
                : new IElement[] { CreateContentElement(str, contentFormat, doc) };
        }

        /// <summary>
        /// Returns true whenever the path names an image field, even if no image was produced and
        /// imageElement is null. It returns false only when the field is not an image field.
        /// </summary>
        private bool CreateImageElement<T>(TsDocument doc, IConverter<T> converter, IPlanContent content, [CanBeNull] out IElement imageElement)
        {
            if (converter.FindField(content.ContentPath) is IImageConverterField field)
            {
                // The settings, the default settings and the inner image settings must all be
                // present; each missing one throws NotSupportedException instead of giving an
                // element.
                if (field.SettingsType == null)
                {
                    throw new NotSupportedException("Only ImageFields with a SettingsType are supported.");
                }

                var savedSettingObject = m_converterFieldSettingsSerializerService.GetSettingsObject(content.ContentSettings, field.SettingsType, field.InitializeNewSettings);
                if (savedSettingObject == null)
                {
                    throw new NotSupportedException("ImageFields should implement InitializeNewSettings.");
                }

                if(savedSettingObject.Settings is not ICommonImageConverterFieldSettings currentSettings)
                {
                    throw new NotSupportedException("The SettingsType of ImageFields should have Inner Settings implementing IImageParameters.");
                }

                // A stream is used only when the call succeeds and the stream is not null; any
                // other outcome gives a null element.
                if (converter.GetImageStream(content.ContentPath, out Stream stream, string.Empty, savedSettingObject, m_converterContext) && stream != null)
                {
                    // The stream is disposed after its bytes are copied, so the image element
                    // depends only on the byte array.
                    using (stream)
                    {
                        // The whole stream is copied into the buffer.
                        byte[] buf;
                        using (var ms = new MemoryStream())
                        {
                            stream.CopyTo(ms);
                            buf = ms.ToArray();
                        }
                        imageElement = CreateImageElement(doc, buf, currentSettings);
                    }
                }
                else
                {
                    // es kann zum Abbruch der LayoutCell-Erzeugung kommen    
                    imageElement = null;
                }
                return true;
            }

            imageElement = null;
            return false;
        }

        private IElement CreateImageElement(TsDocument doc, byte[] buffer, ICommonImageConverterFieldSettings settings)
        {
            return new ImageElement(doc, buffer)
                {
                    ChangeRatio = settings.ChangeRatio,
                    DisableZooming = settings.DisableZooming,
                    Height = settings.Height,
                    Width = settings.Width,
                    DisableResizing = settings.DisableResizing,
                    SuppressInvalidDataImage = settings.SuppressInvalidDataImage
                };
        }

        [NotNull]
        private static IElement CreateContentElement(string text, TsFormat format, TsDocument doc)
        {
            return new TextElement(doc, text) { Format = format };
        }

        [NotNull]
        private static IList<IElement> CreateFormattedContentElement(string htmlText, TsFormat format, TsDocument doc)
        {
            return TextElement.GetTextElementFromHtlm(doc, format, htmlText).Cast<IElement>().ToList();
        }

        #endregion element create

        /// <summary>
        /// Order decides precedence. The plan font comes first, then the before-conditions format,
        /// then the content font, then each matching condition in list order, where later fonts
        /// layer over earlier ones and later colors replace earlier ones. The after-conditions
        /// format comes last.
        /// </summary>
        private static TsFormat GetContentFormat(object p, IPlan plan, [NotNull] IPlanContent content, IPlanGeneratorExtender extender)
        {
            var conditions = content.Conditions.ToList();
            var format = extender.GetFontFormatBeforeConditions(p, plan, plan.Font);
            format.Font = format.Font.CreateInfo(content.FontInfo);

            // The extender's conditions are appended after the content's own, so when both match
            // they win on colors.
            conditions.AddRange(extender.GetAdditionalConditions(p, content));

            // Null conditions are skipped; ObjectRuleFunc decides for the given item whether a
            // condition applies.
            foreach (var condition in conditions.Where(condition => condition != null && condition.ObjectRuleFunc(p)))
            {
                format.Font = format.Font.CreateInfo(condition.Font);
                // A color is taken only when its Use flag is set and it is not Color.Empty;
                // otherwise the earlier color stays.
                if (condition.UseBackColor && !condition.BackColor.Equals(Color.Empty))
                {
                    format.BackColor = condition.BackColor;
                }

                if (condition.UseForeColor && !condition.ForeColor.Equals(Color.Empty))
                {
                    format.ForeColor = condition.ForeColor;
                }
            }

            format = extender.GetFontFormatAfterConditions(p, plan, format);
            var textFormat = new TsFormat
            {
                Font = format.Font.GetFont(),
                Capitalized = format.Font.GetCapitalized()
            };

            // An empty or missing color leaves the TsFormat default instead of setting an empty
            // color.
            if (format.BackColor.HasValue)
            {
                if (!format.BackColor.Value.IsEmptyColor())
                {
                    textFormat.BackColor = format.BackColor.Value;
                }
            }

            if (format.ForeColor.HasValue)
            {
                if (!format.ForeColor.Value.IsEmptyColor())
                {
                    textFormat.ForeColor = format.ForeColor.Value;
                }
            }

            textFormat.HorizontalAlignment = content.LayoutSettings.HorizontalAlignment;
            textFormat.Indention = content.Indention;
            return textFormat;
        }
    }
}
