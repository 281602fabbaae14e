using Jalbeno.DataClasses;

namespace Jalbeno.ApiServer.Roles;

public static class DispositionModuleExtensions
{
    /// <summary>
    /// Sort number of an owner group's module in cast lists: the artistic soloist modules come
    /// first, the other modules after them in the order of their module number.
    /// </summary>
    public static int GetDispositionModuleNumber(this short modul)
        => Module.ArtisticSoloistModules.Contains((ts_Module)modul) ? -1 : modul;
}
