using System.Collections.Generic;
using DevExpress.XtraPrinting.BarCode.Native;

namespace Jalbeno.Core.BarCode
{
    /// <summary>
    /// How a bar code image is made: symbology, size (Width and Height, in millimetres when SizeIsInMillimeters;
    /// 0 leaves the generator's size), module width or automatic module, whether the text is shown, and further
    /// generator parameters by name.
    /// </summary>
    public class BarCodeImageGenerationParameter
    {
        public BarCodeSymbology Symbology { get; set; } = BarCodeSymbology.Code128;
        public int Width { get; set; }
        public int Height { get; set; }
        public bool SizeIsInMillimeters { get; set; }
        public double Module { get; set; } = 1;
        public bool AutoModule { get; set; }
        public bool ShowText { get; set; } = true;
        public IDictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>();
    }
}
