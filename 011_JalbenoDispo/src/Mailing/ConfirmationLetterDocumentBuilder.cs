/*
 * Builds Aspose.Words documents for confirmation letters by mail-merging one template stream with
 * letter data. Every build rewinds the stream and loads a fresh Document from it, so the same
 * builder can be used many times. If the template declares a "confirmationletters" table region,
 * the whole letter list is merged into that region in one pass. Otherwise each letter gets its own
 * copy of the template, which MailMergeDocument fills with that letter's regions and fields before
 * it is appended to a combined result. Both paths finish by running the RemoveEmptyRegions visitor
 * over the merged document.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Words;
using Aspose.Words.MailMerging;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.Converter.Cast;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Mailing
{
    public class ConfirmationLetterDocumentBuilder
    {
        /// <summary>
        /// The template is loaded again on every build, so this stream must stay readable and
        /// seekable for as long as the builder is used.
        /// </summary>
        private readonly Stream m_templateStream;

        public ConfirmationLetterDocumentBuilder(Stream templateStream)
        {
            // Guard
            var argInfo = templateStream.Argument("templateStream");
            m_templateStream = argInfo.NotNull();
        }

        public Document CreateDocument(IEnumerable<ConfirmationLetter> letterData)
        {
            // A previous build leaves the stream at its end. Without this rewind, a second load
            // would start reading at the end of the stream.
            m_templateStream.Position = 0;
            var srcDoc = new Document(m_templateStream);
            var mailmergeFieldNames = srcDoc.MailMerge.GetFieldNames();

            // GetFieldNames lists region starts as "TableStart:name" entries, so this
            // case-insensitive test tells a tabular template from a per-letter template.
            if (mailmergeFieldNames.Contains("tablestart:confirmationletters", System.StringComparer.OrdinalIgnoreCase))
            {
                return CreateTabularDocument(letterData, srcDoc);
            }
            return CreateLetterDocument(letterData, srcDoc);
        }

        private Document CreateTabularDocument(IEnumerable<ConfirmationLetter> letterData, Document srcDoc)
        {
            // The whole letter sequence goes to one converter, so each letter becomes one
            // repetition of the "confirmationletters" region in a single document.
            srcDoc.MailMergeWithRegions("confirmationletters", () => new FieldConverterDataSource(new ConfirmationLetterConverter(letterData), "confirmationletters"));

            var visitor = new RemoveEmptyRegions();
            srcDoc.Accept(visitor);
            return srcDoc;
        }

        private Document CreateLetterDocument(IEnumerable<ConfirmationLetter> letterData, Document srcDoc)
        {
            // The clone keeps the template's document-level settings and styles. Clearing its
            // sections leaves an empty container, so with no letters the result has no sections.
            var destDoc = srcDoc.Clone();
            destDoc.Sections.Clear();

            foreach (var letter in letterData)
            {
                // Each letter needs its own clone of the template because merging replaces the
                // merge fields. For three letters, three merged clones are appended in the order
                // of letterData.
                var section = srcDoc.Clone();
                MailMergeDocument(section, letter);

                destDoc.AppendDoc(section, true);
            }

            return destDoc;
        }

        /// <summary>
        /// Merges a single letter into a freshly loaded template and returns it without combining
        /// it with anything else.
        /// </summary>
        public Document CreateDocument(ConfirmationLetter letter)
        {
            m_templateStream.Position = 0;
            var doc = new Document(m_templateStream);

            MailMergeDocument(doc, letter);

            return doc;
        }

        /// <summary>
        /// All region merges run before the plain-field merge. The top-level "letter" fields are
        /// filled last, once every region has been expanded. Each data source is built lazily by a
        /// lambda, so the grouping runs inside the merge call.
        /// </summary>
        private void MailMergeDocument(Document doc, ConfirmationLetter letter)
        {
            // Activities are grouped by production and the groups are ordered by production title.
            // Inside each group, activities are ordered by Start, and every group carries the
            // letter's Period. For example, activities in productions titled "B", "A", "B" give
            // group A first, then group B with its two activities by start time.
            doc.MailMergeWithRegions("activitiesgroupedbyproduction",
              () => new FieldConverterDataSource(new ActivitiesProductionGroupConverter(letter.Activities
                                                                                                                                .GroupBy(a=>a.Production)
                                                                                                                                .OrderBy(g => g.Key.Title)
                                                                                                                                .Select(g => new ActivitiesProductionGroup()
                                                                                                                                {
                                                                                                                                    Production = g.Key,
                                                                                                                                    Activities = g.OrderBy(a => a.Start).ToList(),
                                                                                                                                    Period = letter.Period
                                                                                                                                })
                                                                                                                                .ToList()), "activitiesgroupedbyproduction"));
            doc.MailMergeWithRegions("castgroupedbyproduction",
              () => new FieldConverterDataSource(
                new CastProductionGroupConverter(letter.Cast
                                                        .GroupBy(c=>c.Activity.Production)
                                                        .OrderBy(g => g.Key.Title)
                                                        .Select(g => new CastProductionGroup()
                                                        {
                                                            Production = g.Key,
                                                            Cast = g.OrderBy(c => c.Start).ToList(),
                                                            Period = letter.Period
                                                        })
                                                        .ToList()), "castgroupedbyproduction"));
            // Cast entries are grouped by role, and the groups are ordered by the title of the
            // role's production. Roles from the same production keep the order in which GroupBy
            // first met them.
            doc.MailMergeWithRegions("castgroupedbyrole",
              () => new FieldConverterDataSource(
                new CastRoleGroupConverter(letter.Cast
                                                        .GroupBy(c=>c.Role)
                                                        .OrderBy(g => g.Key.Production.Title)
                                                        .Select(g => new CastRoleGroup()
                                                        {
                                                          Role = g.Key,
                                                            Cast = g.OrderBy(c => c.Start).ToList(),
                                                            Period = letter.Period
                                                        })
                                                        .ToList()), "castgroupedbyrole"));
            doc.MailMergeWithRegions("activities", () => new FieldConverterDataSource(new ActivityConverter(letter.Activities), "activities"));
            // Two filtered views of the same activities: performances use
            // ActivityType.IsPerformance, rehearsals use IsInternalRehearsal. An activity with
            // neither flag appears only in the "activities" region.
            doc.MailMergeWithRegions("performances", () => new FieldConverterDataSource(
              new ActivityConverter(letter.Activities.Where(n => n.ActivityType.IsPerformance).ToList()), "performances"));
            doc.MailMergeWithRegions("rehearsals", () => new FieldConverterDataSource(
              new ActivityConverter(letter.Activities.Where(n => n.ActivityType.IsInternalRehearsal).ToList()), "rehearsals"));
            doc.MailMergeWithRegions("cast", () => new FieldConverterDataSource(new CastConverter(letter.Cast), "cast"));
            doc.MailMergeWithRegions("mailinglistentries", () => new FieldConverterDataSource(new ContactConverter(letter.MailingList), "mailinglistentries"));

            // Plain merge fields are filled from this one letter under the "letter" name.
            doc.ExecuteMailMerge(new FieldConverterDataSource(new ConfirmationLetterConverter(letter), "letter"), null);

            var visitor = new RemoveEmptyRegions();
            doc.Accept(visitor);
        }
    }
}
