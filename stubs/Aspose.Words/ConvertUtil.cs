// Stand-in for Aspose.Words.ConvertUtil (paid library, not served): unit conversions (72 points an inch).
namespace Aspose.Words
{
    public static class ConvertUtil
    {
        public static double PixelToPoint(double pixels) => PixelToPoint(pixels, 96);
        public static double PixelToPoint(double pixels, double resolution) => pixels * 72 / resolution;
        public static double PointToPixel(double points) => PointToPixel(points, 96);
        public static double PointToPixel(double points, double resolution) => points * resolution / 72;
        public static double MillimeterToPoint(double millimeters) => millimeters * 72 / 25.4;
    }
}
