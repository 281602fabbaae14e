namespace Jalbeno.Core.Commands;

/// <summary>
/// Ids of commands that other modules start by name; the text after # selects a page inside the
/// view.
/// </summary>
public static class KnownCommandIds
{
      /// <summary>
      /// Öffnet eine Ansicht eines Vertrags.
      /// </summary>
      /// <remarks>
      /// CommandParameterName = Vertrags-ID
      /// </remarks>
      public const string ShowContract = "Jalbeno.Contact.ShowContractCommand";
      /// <summary>
      /// Opens the person view with the calender page. 
      /// With CommandParameterNames.PersonId defines the id of the person which is shown.
      /// </summary>
      public const string OpenContactCalendarView = "Jalbeno.Contact.ShowPersonsView#CalendarPage";
      /// <summary>
      /// Forces the service manager to reset the client side cache.
      /// </summary>
      public const string ResetServiceCache = "Jalbeno.Core.Services.ResetServiceCache";
      /// <summary>
      /// Opens the payout contract view of the rapport module.
      /// </summary>
      public const string OpenPayoutContract = "Jalbeno.Perso.Rapport.ShowPayoutContractCommand";


}
