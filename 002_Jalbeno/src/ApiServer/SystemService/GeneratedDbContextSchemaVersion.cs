namespace Jalbeno.ApiServer.SystemService;

// This is a small library of types used by the server to report information to clients, such as the database
// version, the server version, etc.

public class GeneratedDbContextSchemaVersion
{
  /// <summary>
  /// The private constructor and setters leave Instance as the only value, fixed when the type
  /// initialises.
  /// </summary>
  private GeneratedDbContextSchemaVersion()
  {
  }
  public int Major { get; private set; }
  public int Minor { get; private set; }
  public string VersionDate { get; private set; }
  public int Build { get; private set; }
  public string LastDbUpdate { get; private set; }

  /// <summary>
  /// This is the schema version built into the code. It is reported beside the live Nvdata row so
  /// the two can be compared.
  /// </summary>
  public static GeneratedDbContextSchemaVersion Instance { get; } = new GeneratedDbContextSchemaVersion()
    { Major = 4, Minor = 244, Build = 3, VersionDate = "2024-07-18", LastDbUpdate = "2024-08-09 5:19:50 PM" };
}
