// Stand-in for TinyTypeGen's GeneratorBuilder: collects the types and endpoints to generate TypeScript for.
using System;
using System.Collections.Generic;
using TsGen;

namespace TinyTypeGen;

public sealed class GeneratorBuilder
{
    private readonly List<Type> _types = new();
    private readonly List<ApiEndpoint> _endpoints = new();

    public GeneratorBuilder AddTypes(params Type[] types)
    {
        _types.AddRange(types);
        return this;
    }

    public GeneratorBuilder AddEndpoints(params ApiEndpoint[] endpoints)
    {
        _endpoints.AddRange(endpoints);
        return this;
    }

    public Generator Build() => new(_types, _endpoints);
}
