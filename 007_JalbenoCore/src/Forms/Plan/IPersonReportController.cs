/*
 * Controller that holds a settable person report view.
 */
namespace Jalbeno.Core.Forms.Plan
{
    public interface IPersonReportController
    {
        IPersonReportView View { get; set; }
    }
}
