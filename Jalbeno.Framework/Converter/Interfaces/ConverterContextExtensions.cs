/*
 * Typed shortcut that asks the context's GetService for typeof(TService) and casts the returned
 * object to TService.
 */
namespace Jalbeno.Framework.Converter.Interfaces
{
    public static class ConverterContextExtensions
    {
        public static TService GetService<TService>(this IConverterContext context)
        {
            return (TService)context.GetService(typeof(TService));
        }
    }
}
