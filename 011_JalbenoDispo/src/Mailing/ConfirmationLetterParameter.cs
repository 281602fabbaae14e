/*
 * Holds the options for producing confirmation letters and converts them to and from XML by hand
 * through IXmlSerializable. WriteXml writes one child element per option it covers. Lists are
 * joined with commas, the period is written as two yyyyMMdd dates separated by "|", enums are
 * written as numbers, and the template is written as its id. ReadXml reverses this: it looks the
 * template up in the data cache, resolves owner groups by name, and skips element names it does
 * not know. Note, Production, Productions, Person and RoleTypeNodeNames are neither written nor
 * read. The two list setters replace a null or empty list with a single default entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Report;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Mailing
{
  [XmlRoot("ConfirmationLetterParameter")]
  public class ConfirmationLetterParameter : IXmlSerializable
  {

    private List<string> m_activityTypeNames;
    private List<string> m_contactCategories;
    /// <summary>
    /// Shared by GetPeriod and WriteXml, so both directions use the same invariant-culture date
    /// text.
    /// </summary>
    private const string DateFormat = "yyyyMMdd";

    public string Note { get; set; }
    [LocalizedDisplayName("ConfirmationLetterParameter_Template_DisplayName")]
    [TypeConverter(typeof(ConfirmationLetterTemplateConverter))]
    public ts_DataTemplate Template { get; set; }

    [LocalizedDisplayName("ConfirmationLetterParameter_Receiver_DisplayName")]
    [CanBeNull]
    public LetterReceiver? Receiver { get; set; }

    [LocalizedDisplayName("ConfirmationLetterParameter_SendAdditionalToSoloist_DisplayName")]
    [LocalizedDescription("ConfirmationLetterParameter_SendAdditionalToSoloist_Description")]
    [TypeConverter(typeof(LocalizedBooleanConverter))]
    public bool SendAdditionalToSoloist { get; set; }
    public ts_DataProduction Production { get; set; }
    public IEnumerable<ts_DataProduction> Productions { get; set; }
    public ts_DataPerson Person { get; set; }
    public PrintEnsembleAndGuest ContractType { get; set; }
    public Zeitraum Period { get; set; }
    /// <summary>
    /// The getter returns null until a value is set. The setter turns null into a new list holding
    /// "all". It adds "all" to an empty list that is passed in, so the caller's own list instance
    /// gains the entry.
    /// </summary>
    public List<string> ActivityTypeNames
    {
      get { return m_activityTypeNames; }
      set
      {
        if (value == null)
        {
          value = new List<string>(1);
        }
        if (value.Count == 0)
        {
          value.Add("all");
        }
        m_activityTypeNames = value;
      }
    }
    /// <summary>
    /// Same rule as ActivityTypeNames, but the default entry is "root".
    /// </summary>
    public List<string> ContactCategoryNames
    {
      get { return m_contactCategories; }
      set
      {
        if (value == null)
        {
          value = new List<string>(1);
        }
        if (value.Count == 0)
        {
          value.Add("root");
        }
        m_contactCategories = value;
      }
    }

    /// <summary>
    /// True only for the two per-production receiver values. An unset Receiver counts as false.
    /// </summary>
    public bool IsProductionLetter
    {
      get
      {
        if (!Receiver.HasValue)
        {
          return false;
        }
        return Receiver.Value == LetterReceiver.PerProductionWithSoloistsAndAllAgenciesAndTheatersInMailingList || Receiver.Value == LetterReceiver.PerProductionWithSoloistsInMailingList;
      }
    }
    public bool WithCanceledActivities { get; set; }
    public IEnumerable<ts_DataOwnerGroup> OwnerGroups { get; set; }
    public List<string> Stages { get; set; }
    public bool AddNoteToContact { get; set; }
    public string NoteSubject { get; set; }
    public List<string> RoleTypeNodeNames { get; set; }

    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      // IsEmptyElement must be read before ReadStartElement moves past the start tag. A
      // self-closing root has no end tag, so the method has to return before ReadEndElement.
      var isEmptyElement = reader.IsEmptyElement;
      reader.ReadStartElement();
      if (isEmptyElement)
      {
        return;
      }
      // Each case has to consume its whole element so the reader reaches the next sibling. The
      // loop ends at the parent's end tag.
      while (reader.MoveToContent() == XmlNodeType.Element)
      {
        switch (reader.LocalName)
        {
          case "Period":
            Period = GetPeriod(reader);
            break;
          case "Template":
            Template = GetTemplate(reader);
            break;
          case "ContractType":
            ContractType = reader.ReadEnumElementString<PrintEnsembleAndGuest>("ContractType");
            break;
          case "ActivityTypeNames":
            // Splitting "a,b" gives ["a","b"]. An empty element gives one empty-string entry, so
            // the setter's "all" default does not apply.
            ActivityTypeNames = reader.ReadElementString().Split(',').ToList();
            break;
          case "ContactCategoryNames":
            ContactCategoryNames = reader.ReadElementString().Split(',').ToList();
            break;
          case "Receiver":
            Receiver = reader.ReadEnumElementString<LetterReceiver>("Receiver");
            break;
          case "SendAdditionalToSoloist":
            SendAdditionalToSoloist = reader.ReadBooleanElementString("SendAdditionalToSoloist");
            break;
          case "OwnerGroups":
            var groupNames = reader.ReadElementString().Split(',');
            // Owner groups are stored by name, so they are mapped back to group objects here, with
            // false passed to the helper.
            OwnerGroups = TreeViewHelper.GetGroupsByNames(groupNames, false);
            break;
          case "Stages":
            Stages = reader.ReadElementString().Split(',').ToList();
            break;
          case "AddNoteToContact":
            AddNoteToContact = reader.ReadBooleanElementString("AddNoteToContact");
            break;
          case "WithCanceledActivities":
            WithCanceledActivities = reader.ReadBooleanElementString("WithCanceledActivities");
            break;
          case "NoteSubject":
            NoteSubject = reader.ReadElementString("NoteSubject");
            break;
          default:
            reader.Skip();
            break;
        }
      }
      reader.ReadEndElement();
    }

    private ts_DataTemplate GetTemplate(XmlReader reader)
    {
      var templateId = reader.ReadIntegerElementString("Template");
      // The element holds the template's integer id, which is looked up by primary key in the
      // shared data cache.
      return ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTemplate_C, ts_DataTemplate>(templateId);
    }

    /// <summary>
    /// Expects "yyyyMMdd|yyyyMMdd". Characters 0–7 are the start and characters 9–16 are the end.
    /// The separator at index 8 is not checked. A shorter string makes Substring throw.
    /// </summary>
    private Zeitraum GetPeriod(XmlReader reader)
    {
      var period = reader.ReadElementString("Period");
      var startString = period.Substring(0, 8);
      var endString = period.Substring(9, 8);
      var start = DateTime.ParseExact(startString, DateFormat, CultureInfo.InvariantCulture);
      var end = DateTime.ParseExact(endString, DateFormat, CultureInfo.InvariantCulture);
      return new Zeitraum(start, end);
    }

    public void WriteXml(XmlWriter writer)
    {
      // Period is written first and unconditionally, in the layout that GetPeriod parses.
      writer.WriteElementString("Period", Period.Start.ToString(DateFormat, CultureInfo.InvariantCulture) + "|" + Period.End.ToString(DateFormat, CultureInfo.InvariantCulture));
      if (Template != null)
      {
        writer.WriteElementString("Template", Template.TemplateId.ToString());
      }
      // The "D" format writes the enum's numeric value, which ReadEnumElementString reads back.
      writer.WriteElementString("ContractType", ContractType.ToString("D"));
      writer.WriteElementString("ActivityTypeNames", ActivityTypeNames == null ? "" : ActivityTypeNames.JoinToString(","));
      writer.WriteElementString("ContactCategoryNames", ContactCategoryNames == null ? "" : ContactCategoryNames.JoinToString(","));
      if (Receiver.HasValue)
      {
        writer.WriteElementString("Receiver", Receiver.Value.ToString("D"));
      }
      writer.WriteElementString("SendAdditionalToSoloist", SendAdditionalToSoloist.ToString());
      // Each group is written as the name that GetNameByGroup returns, which matches the name
      // lookup in ReadXml.
      writer.WriteElementString("OwnerGroups", OwnerGroups.JoinToString(",", TreeViewHelper.GetNameByGroup));
      if (Stages != null)
      {
        writer.WriteElementString("Stages", Stages.JoinToString(","));
      }
      // With a null NoteSubject, XmlWriter writes an empty element.
      writer.WriteElementString("NoteSubject", NoteSubject);
      writer.WriteElementString("AddNoteToContact", AddNoteToContact.ToString());
      writer.WriteElementString("WithCanceledActivities", WithCanceledActivities.ToString());

    }

  }
}
