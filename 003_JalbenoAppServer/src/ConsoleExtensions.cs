/// <summary>
/// Prints a line in the given foreground color and then resets console colors; a null message
/// prints an empty line.
/// </summary>
public static class ConsoleExtensions {
    public static void WriteColoredLine(string message, ConsoleColor color) {
        Console.ForegroundColor = color;
        Console.WriteLine(message ?? "");
        Console.ResetColor(); }
}
