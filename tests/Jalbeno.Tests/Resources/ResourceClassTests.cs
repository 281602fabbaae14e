using System.CodeDom.Compiler;
using System.Reflection;
using Xunit;

namespace Jalbeno.Tests.Resources;

/// <summary>The generated resource classes find their embedded .resx under the name they pass to ResourceManager.</summary>
public class ResourceClassTests
{
    private const BindingFlags StaticProps = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    private static string Read(string type, string key) =>
        (string)Type.GetType(type, throwOnError: true)!.GetProperty(key, StaticProps)!.GetValue(null)!;

    [Fact]
    public void PersonTableHeaderComesFromTheApiServerResource()
    {
        // PersonService's person table heads its column with Resources.FirstName.
        Assert.Equal("First Name", Read("Jalbeno.ApiServer.Properties.Resources, Jalbeno.ApiServer", "FirstName"));
    }

    [Fact]
    public void KeyWithoutTextYieldsTheKey()
    {
        // The rate limiter's answer when no retry time is known; the Designer keeps no text for it.
        Assert.Equal("TooManyRequestsRetryLater", global::Jalbeno.AppServer.Properties.Resources.TooManyRequestsRetryLater);
    }

    public static TheoryData<string> ResourceClasses()
    {
        var data = new TheoryData<string>();
        foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "Jalbeno.*.dll").Order())
        {
            Type?[] types;
            try { types = Assembly.LoadFrom(file).GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            catch (Exception e) when (e is BadImageFormatException or FileLoadException) { continue; }
            foreach (var t in types.OfType<Type>().Where(IsResourceClass))
                data.Add(t.AssemblyQualifiedName!);
        }
        return data;
    }

    private static bool IsResourceClass(Type t)
    {
        try { return t.GetCustomAttribute<GeneratedCodeAttribute>()?.Tool == "System.Resources.Tools.StronglyTypedResourceBuilder"; }
        catch (FileNotFoundException) { return false; }
    }

    [Theory]
    [MemberData(nameof(ResourceClasses))]
    public void EveryStringOfAResourceClassIsFound(string type)
    {
        var missing = Type.GetType(type, throwOnError: true)!.GetProperties(StaticProps)
            .Where(p => IsString(p) && p.GetValue(null) == null)
            .Select(p => p.Name)
            .ToList();
        Assert.Empty(missing);
    }

    // Image properties (System.Drawing types) need a library that only Windows provides; they are not strings anyway.
    private static bool IsString(PropertyInfo p)
    {
        try { return p.PropertyType == typeof(string); }
        catch (FileNotFoundException) { return false; }
    }
}
