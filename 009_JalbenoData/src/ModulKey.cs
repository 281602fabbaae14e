namespace Jalbeno.Data;

/// <summary>Modules whose database scripts are versioned in Nvdata (Nvdata.ByModulScript).</summary>
public enum ModulKey
{
    Database = 1,
}
