/*
 * A widget bound to a settable person report configuration model.
 */
namespace Jalbeno.Core.Forms.Plan
{
    public interface IPersonReportControl : IWidget
    {
        PersonReportConfiguration Model { get; set; }
    }
}
