/*
 * Produces subscription confirmation letters as one Word document with Aspose.Words.
 * CreateAndShowSave fetches a template, hands saving to the document output service, and builds
 * the document inside the save callback. CreateDocument groups the entries by subscription into
 * one SubscriptionConfirmationLetterData per letter. The builder then copies the template once per
 * letter, merges the "subscriptionDates" region from that letter's entries and the "letter" fields
 * through SubscriptionConfirmationLetterConverter, and appends each merged copy to one result
 * document.
 */
using System;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Guard;
using System.Collections.Generic;
using Aspose.Words;
using Jalbeno.Core.MailMerge;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Subscriptions
{
    public static class SubscriptionConfirmationLetter
    {        
        [CanBeNull]
        internal static Document CreateDocument(ts_DataTemplate template, IList<ISubscriptionProductionActivity> bySub, DatePeriod period)
        {            var builder = new SubscriptionConfirmationLetterDocumentBuilder(template);
            // Makes one letter per subscription, sorts the letters by subscription name and each
            // letter's dates by OrderDate, and gives all letters the same period. An empty input
            // gives no letters.
            var subscLetterData = bySub.GroupBy(n => n.Subscription).OrderBy(n => n.Key.Name).Select(
	            n => new SubscriptionConfirmationLetterData() {
		            Subscription = n.Key,
		            Period = period,
		            Dates = n.OrderBy(an => an.OrderDate).ToList()
	            }).ToList();

            return builder.CreateDocument(subscLetterData );
        }

        public static void CreateAndShowSave(IList<ISubscriptionProductionActivity> bySub, DatePeriod period)
        {
            IDocumentOutputService documentService = Dependency.Resolve<IDocumentOutputService>();                     
            // The template is looked up by the daily schedule report type in the Dispo module. On
            // failure only a warning is shown and nothing is saved.
            var templateResult = documentService.GetTemplateResult(tsReportType.ef_rt_DailySchedule, ts_Module.Dispo);            
            if (!templateResult.Success)
            {
                Dependency.Resolve<IMessageService>().ShowWarning(templateResult.Message);
                return;
            }

            ts_DataTemplate template = templateResult.ReturnValue;                
            documentService.SaveDocument(Framework.Tools.ts_FileTools.FileFormat.s_ff_Word, null, "subscriptionLetter", template.FileName, (name) =>
            {
                // The document is built inside the callback and saved under the name the output
                // service passes in.
                CreateDocument(templateResult.ReturnValue, bySub, period).Save(name);
            }, false);
        }
    }

    public class SubscriptionConfirmationLetterData
    {
	    public ts_DataSubscription Subscription { get; set; }
	    /// <summary>
	    /// Holds this letter's entries, already ordered by OrderDate, which feed the
	    /// "subscriptionDates" region.
	    /// </summary>
	    internal IList<ISubscriptionProductionActivity> Dates { get; set; }
	    public DatePeriod Period { get; set; }
    }

    internal class SubscriptionConfirmationLetterConverter : ConverterBase<SubscriptionConfirmationLetterData>
    {
	    /// <summary>
	    /// Both "receiver." and "contactPerson." resolve to the subscription's contact person.
	    /// Unlike the prefix table in SubscriptionActivityOrProductionConverter, this dictionary
	    /// uses the default case-sensitive key comparer.
	    /// </summary>
	    private static readonly Dictionary<string, Func<SubscriptionConfirmationLetterData, IConverter>> subconverter = new Dictionary<string, Func<SubscriptionConfirmationLetterData, IConverter>>
	    {
		    { "receiver.", GetReceiverConverter },
		    { "contactPerson.", GetReceiverConverter },
		    {"period.", GetPeriodConverter},
		    { "subscription.", GetSubscriptionConverter },
		    {"document.", GetDocumentConverter}
	    };
		/// <summary>
		/// There are no fields of its own, so every value in a letter comes through the prefixes
		/// above.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> fields = new IConverterField[]
		{
		}.ToDictionary(f=>f.Name);

		private static IConverter GetDocumentConverter(SubscriptionConfirmationLetterData letter)
		{
			if (letter == null)
				return new CommonDocumentDataConverter(null);
			// Each call creates a fresh CommonDocumentData rather than one taken from the letter.
			return new CommonDocumentDataConverter(new CommonDocumentData());
		}

		public SubscriptionConfirmationLetterConverter(SubscriptionConfirmationLetterData data) : base(data)
        {

        }

        public SubscriptionConfirmationLetterConverter(IEnumerable<SubscriptionConfirmationLetterData> data) : base(data)
        {

        }

        private static IConverter GetPeriodConverter(SubscriptionConfirmationLetterData letter)
        {
	        if (letter == null)
		        return new PeriodConverter(default(Zeitraum));
	        // The letter's date period is converted with DateTimePeriod before it reaches
	        // PeriodConverter.
	        return new PeriodConverter(letter.Period.DateTimePeriod());
        }

        private static IConverter GetSubscriptionConverter(SubscriptionConfirmationLetterData letter)
        {
			if(letter == null)
				return new SubscriptionSeasonConverter((ts_DataSubscription)null);
			return new SubscriptionSeasonConverter(letter.Subscription);
        }

        private static IConverter GetReceiverConverter(SubscriptionConfirmationLetterData letter)
        {
	        if (letter == null)
		        return new ContactConverter((Jalbeno.DataClasses.Personal.ts_DataPerson)null);

	        // A non-null letter must have its Subscription set. A subscription without a contact
	        // person gives an EmptyConverter over an empty string.
	        if (letter.Subscription.ContactPerson == null)
		        return new EmptyConverter(string.Empty);

	        return new ContactConverter(letter.Subscription.ContactPerson);
        }

        public override string FieldNamePrefix => "letter.";
        public override Dictionary<string, IConverterField> Fields => fields;
        public override Dictionary<string, Func<SubscriptionConfirmationLetterData, IConverter>> SubConverter => subconverter;
    }

    internal class SubscriptionConfirmationLetterDocumentBuilder : IMailMergeInfoProvider, Core.Commands.IConfigurable<string>
    {
            private readonly ts_DataTemplate m_template;

            public SubscriptionConfirmationLetterDocumentBuilder()
            {
            }


            public SubscriptionConfirmationLetterDocumentBuilder(
                ts_DataTemplate template)
            {
                var targs = Guard.Argument(template, "template");

                m_template = targs.NotNull();
            }

            public Document CreateDocument(IList<SubscriptionConfirmationLetterData> letterData)
            {
                var doc = new Document(
                    Dependency.Resolve<IDocumentOutputService>().GetTemplateStream(m_template, true));
                return this.CreateLetterDocument(letterData, doc);
            }

            private Document CreateLetterDocument(
	            IList<SubscriptionConfirmationLetterData> letterData,
	            Document srcDoc)
            {
	            // The result starts as a copy of the template with every section removed, so it
	            // keeps the template's document-level settings but none of its content. With no
	            // letters it stays empty.
	            var destDoc = srcDoc.Clone();
				destDoc.Sections.Clear();
				foreach (var letter in letterData)
				{
					// Each letter is merged into its own fresh copy of the unmerged template, so
					// one letter's merged values never carry into the next.
					var srcClone = srcDoc.Clone();
					this.MailMergeDocument(srcClone, letter);
					destDoc.AppendDoc(srcClone, true);
				}

	            return destDoc;
            }

            private void MailMergeDocument(Document doc, SubscriptionConfirmationLetterData letter)
            {
					// The repeating region is merged first with the letter's entries, then the
					// remaining fields under the "letter" name, and finally regions left empty are
					// removed.
					doc.MailMergeWithRegions("subscriptionDates", () => new FieldConverterDataSource(new SubscriptionActivityOrProductionConverter(letter.Dates), "subscriptionDates"));
					doc.ExecuteMailMerge(new FieldConverterDataSource(new SubscriptionConfirmationLetterConverter(letter), "letter"));
					doc.Accept(new RemoveEmptyRegions());
            }

            /// <summary>
            /// The configuration string is ignored.
            /// </summary>
            public void Configure(string configuration)
            {
            }

            public List<MailMergeInfoData> GetConverters()
            {
                // Lists the two data source names used in MailMergeDocument, each paired with a
                // converter built over null data.
                return new List<MailMergeInfoData>
                {
                    new MailMergeInfoData(
                        "letter",
                        new SubscriptionConfirmationLetterConverter((SubscriptionConfirmationLetterData)null)),
					new MailMergeInfoData(
						"subscriptionDates",
						new SubscriptionActivityOrProductionConverter((ISubscriptionProductionActivity)null)),
				};
            }
        }
}
