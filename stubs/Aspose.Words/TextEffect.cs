// Stand-in for Aspose.Words.TextEffect (paid library, not served).
namespace Aspose.Words
{
    public enum TextEffect { None, LasVegasLights, BlinkingBackground, SparkleText, MarchingBlackAnts, MarchingRedAnts, Shimmer }
}
