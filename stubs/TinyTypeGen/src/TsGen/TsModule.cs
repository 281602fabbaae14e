// Stand-in for TinyTypeGen's TsGen.TsModule: one generated TypeScript file, holding the types of one namespace.
namespace TsGen;

public sealed class TsModule
{
    public TsModule(string name) => Name = name;

    public string Name { get; }

    public override string ToString() => Name;
}
