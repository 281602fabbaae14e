// Stand-in for Giraffe's HttpContext extensions: services, JSON and query-string binding, writing responses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;

namespace Giraffe;

public static class HttpContextExtensions
{
    /// <summary>
    /// Gives null when the service is missing, whereas Giraffe throws MissingDependencyException.
    /// </summary>
    public static T GetService<T>(this HttpContext ctx) => ctx.RequestServices.GetService<T>();

    /// <summary>
    /// Falls back to the default serializer when none is registered, whereas Giraffe throws
    /// instead.
    /// </summary>
    public static Json.ISerializer GetJsonSerializer(this HttpContext ctx) =>
        ctx.RequestServices?.GetService<Json.ISerializer>() ?? Json.Serializer.Default;

    public static Task<T> BindJsonAsync<T>(this HttpContext ctx) => ctx.GetJsonSerializer().DeserializeAsync<T>(ctx.Request.Body);

    /// <summary>
    /// Binds the query string to <typeparamref name="T"/> by property or constructor parameter name (case-insensitive):
    /// the values are put into a JSON object shaped after T and read with the JSON serializer. A culture given
    /// (or the invariant one) parses decimal and date values.
    /// </summary>
    public static T BindQueryString<T>(this HttpContext ctx, CultureInfo culture)
    {
        if (typeof(T) == typeof(Unit)) return default;
        culture ??= CultureInfo.InvariantCulture;
        var members = MemberTypes(typeof(T));
        var obj = new JsonObject(new JsonNodeOptions { PropertyNameCaseInsensitive = true });
        foreach (var (key, values) in ctx.Request.Query)
        {
            var type = members.TryGetValue(key, out var t) ? t : typeof(string);
            var item = ElementType(type);
            obj[key] = item != null
                ? new JsonArray(values.Select(v => ToNode(v, item, culture)).ToArray())
                : ToNode(values.ToString(), type, culture);
        }
        foreach (var (name, type) in members)
            if (ElementType(type) != null && !obj.ContainsKey(name)) obj[name] = new JsonArray();
        var options = new JsonSerializerOptions(Json.Serializer.DefaultOptions)
        {
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
        };
        return obj.Deserialize<T>(options);
    }

    private static Dictionary<string, Type> MemberTypes(Type t)
    {
        var d = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        foreach (var c in t.GetConstructors())
            foreach (var p in c.GetParameters()) d[p.Name] = p.ParameterType;
        foreach (var p in t.GetProperties()) d[p.Name] = p.PropertyType;
        return d;
    }

    private static Type ElementType(Type t)
    {
        if (t == typeof(string)) return null;
        if (t.IsArray) return t.GetElementType();
        var e = t.GetInterfaces().Append(t).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
        return e?.GetGenericArguments()[0];
    }

    private static JsonNode ToNode(string value, Type type, CultureInfo culture)
    {
        var t = type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(FSharpOption<>) || type.GetGenericTypeDefinition() == typeof(Nullable<>))
            ? type.GetGenericArguments()[0] : type;
        if (string.IsNullOrEmpty(value) && t != typeof(string)) return null;
        if (t == typeof(bool)) return JsonValue.Create(bool.Parse(value));
        if (t == typeof(decimal) || t == typeof(double) || t == typeof(float))
            return JsonValue.Create(decimal.Parse(value, NumberStyles.Number, culture));
        if (t == typeof(DateTime)) return JsonValue.Create(DateTime.Parse(value, culture, DateTimeStyles.RoundtripKind));
        if (t.IsEnum && !int.TryParse(value, out _)) return JsonValue.Create(Convert.ToInt64(Enum.Parse(t, value, true)));
        return JsonValue.Create(value);
    }

    public static async Task<FSharpOption<HttpContext>> WriteBytesAsync(this HttpContext ctx, byte[] bytes)
    {
        ctx.Response.ContentLength = bytes.Length;
        if (!HttpMethods.IsHead(ctx.Request.Method)) await ctx.Response.Body.WriteAsync(bytes);
        return FSharpOption<HttpContext>.Some(ctx);
    }

    public static Task<FSharpOption<HttpContext>> WriteJsonAsync<T>(this HttpContext ctx, T dataObj)
    {
        ctx.Response.ContentType = "application/json; charset=utf-8";
        return ctx.WriteBytesAsync(ctx.GetJsonSerializer().SerializeToBytes(dataObj));
    }

    public static Task<FSharpOption<HttpContext>> WriteTextAsync(this HttpContext ctx, string str)
    {
        ctx.Response.ContentType = "text/plain; charset=utf-8";
        return ctx.WriteBytesAsync(Encoding.UTF8.GetBytes(str ?? ""));
    }
}
