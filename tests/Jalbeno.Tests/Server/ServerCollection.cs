using Xunit;

namespace Jalbeno.Tests.Server;

/// <summary>The server tests share one started program and its database, one class after the other.</summary>
[CollectionDefinition(ServerFactory.Collection)]
public class ServerCollection : ICollectionFixture<ServerFactory>
{
}
