using System.Drawing;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.BarCode
{
    /// <summary>
    /// Provides methods to generate BarCodes via a provider.
    /// </summary>
    [PublicAPI]
    public interface IBarCodeGeneratorService
    {
        /// <summary>
        /// Creates the bar code image from the given text value with the given settings.
        /// </summary>
        /// <param name="text">The bar code text.</param>
        /// <param name="parameter">The image generation parameter.</param>
        /// <returns>The bar code image.</returns>
        Image CreateBarCodeImage(string text, BarCodeImageGenerationParameter parameter);
    }
}
