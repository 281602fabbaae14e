/*
 * Keeps the converter context that is given at construction, for building journey timetable
 * documents.
 */
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.JourneyTimetable;

public class JourneyTimetableDocumentBuilder
{
  private readonly IConverterContext m_converterContext;


  public JourneyTimetableDocumentBuilder(IConverterContext converterContext)
  {
    m_converterContext = converterContext;
  }
}
