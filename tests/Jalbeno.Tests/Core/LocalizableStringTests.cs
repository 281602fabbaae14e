/*
 * Checks that GetLocalizableValue reads the static property named by Value on ResourceType,
 * returns Value itself when no ResourceType is set, and throws InvalidOperationException when the
 * named property does not exist.
 */
using System;
using Jalbeno.Core.Localization;
using Xunit;

namespace Jalbeno.Tests.Core;

public class LocalizableStringTests
{
    public static class Texts
    {
        public static string Greeting => "Guten Tag";
    }

    [Fact]
    public void WithResourceTypeTheValueNamesTheText()
    {
        Assert.Equal("Guten Tag", new LocalizableString("Name") { ResourceType = typeof(Texts), Value = nameof(Texts.Greeting) }.GetLocalizableValue());
        Assert.Equal("Greeting", new LocalizableString("Name") { Value = "Greeting" }.GetLocalizableValue());
        Assert.Throws<InvalidOperationException>(() => new LocalizableString("Name") { ResourceType = typeof(Texts), Value = "Missing" }.GetLocalizableValue());
    }
}
