/*
 * Carries the inputs for a print: report period, contracts, a description of the selection and a
 * caption. All are set through the constructor and stay writable afterwards.
 */
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.Print
{
  public class RalviViaDocumentParameter
  {
    public RalviViaDocumentParameter( ReportPeriod period, IList<ts_DataContract> contracts, string descriptionOfSelection, string caption )
    {
      Period = period;
      // The list is stored as given, so later changes to it are seen here.
      Contracts = contracts;
      DescriptionOfSelection = descriptionOfSelection;
      Caption = caption;
    }

    public ReportPeriod Period { get; set; }

    public IList<ts_DataContract> Contracts { get; set; }

    public string DescriptionOfSelection { get; set; }

    public string Caption { get; set; }
  }
}
