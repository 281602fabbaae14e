/*
 * Runs mail merges for persons or tour contracts. One overload merges persons with a template
 * stream into a named output file; the other two take merge settings and report progress.
 */
using System.Collections.Generic;
using System.IO;
using Jalbeno.Core.Forms.MailMerge;
using Jalbeno.Framework;

namespace Jalbeno.Kontakt
{
  public interface IMailMergeService
  {
    void MailMerge(IList<Jalbeno.DataClasses.Personal.ts_DataPerson> persons, Stream templateStream, string outputFilename);
    void MailMerge(IList<Jalbeno.DataClasses.Personal.ts_DataPerson> persons, MailMergeSettings mailMergeSettings, IProgressReporter progressReporter);
    void MailMerge(IList<Jalbeno.DataClasses.Tours.ts_DataTourContract> tourContracts, MailMergeSettings mailMergeSettings, IProgressReporter progressReporter);
  }
}
