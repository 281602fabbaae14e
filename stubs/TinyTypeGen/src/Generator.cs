// Stand-in for TinyTypeGen's generator: writes TypeScript declarations of the given types and of the request and
// response types of the endpoints (one module per namespace), and an api file with one function per endpoint.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using TsGen;

namespace TinyTypeGen;

public sealed class Generator
{
    private readonly List<ApiEndpoint> _endpoints;
    private readonly List<Type> _declared = new();
    private readonly Queue<Type> _pending = new();

    public Generator(IEnumerable<Type> types, IEnumerable<ApiEndpoint> endpoints)
    {
        _endpoints = endpoints.ToList();
        foreach (var t in types) Ref(t, true);
        foreach (var e in _endpoints) { Ref(e.RequestType); Ref(e.ResponseType); }
        while (_pending.Count > 0) Declare(_pending.Dequeue(), new StringBuilder());
    }

    private static string ModuleOf(Type t) => t.Namespace ?? "Global";
    private static string Alias(string module) => module.Replace('.', '_');
    private static string Plain(Type t) => t.Name.Split('`')[0];
    private static string Camel(string s) => string.IsNullOrEmpty(s) ? s : char.ToLowerInvariant(s[0]) + s[1..];

    private static Type Generic(Type t, Type def) =>
        t.IsGenericType && t.GetGenericTypeDefinition() == def ? t.GetGenericArguments()[0] : null;

    private static Type Enumerable(Type t) =>
        t.IsArray ? t.GetElementType()
        : t.GetInterfaces().Append(t).Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            .Select(i => i.GetGenericArguments()[0]).FirstOrDefault();

    /// <summary>Framework types are declared only when given explicitly; reached through a property they are any.</summary>
    private static bool IsFramework(Type t) =>
        (t.Namespace ?? "").StartsWith("System") || ((t.Namespace ?? "").StartsWith("Microsoft.") && !(t.Namespace ?? "").StartsWith("Microsoft.FSharp"));

    /// <summary>The TypeScript type expression for t; named types are queued for declaration.</summary>
    private string Ref(Type t) => Ref(t, false);

    private string Ref(Type t, bool explicitType)
    {
        if (t == null || t == typeof(void) || t == typeof(Unit)) return "null";
        if (t.IsGenericParameter) return t.Name;
        if (t.IsByRef) t = t.GetElementType();
        var inner = Generic(t, typeof(Nullable<>)) ?? Generic(t, typeof(FSharpOption<>)) ?? Generic(t, typeof(FSharpValueOption<>));
        if (inner != null) return Ref(inner) + " | null";
        if (t == typeof(string) || t == typeof(char) || t == typeof(Guid) || t == typeof(DateTime) || t == typeof(DateTimeOffset)
            || t == typeof(DateOnly) || t == typeof(TimeOnly) || t == typeof(TimeSpan) || t == typeof(byte[]) || t == typeof(Uri)) return "string";
        if (t == typeof(bool)) return "boolean";
        if (t.IsPrimitive || t == typeof(decimal)) return "number";
        if (t == typeof(object) || typeof(JsonNode).IsAssignableFrom(t) || t == typeof(JsonElement) || t == typeof(JsonDocument)) return "any";
        if (FSharpType.IsTuple(t)) return "[" + string.Join(", ", t.GetGenericArguments().Select(Ref)) + "]";
        var dict = t.GetInterfaces().Append(t).FirstOrDefault(i => i.IsGenericType && (i.GetGenericTypeDefinition() == typeof(IDictionary<,>) || i.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>)));
        if (dict != null) return $"Record<string, {Ref(dict.GetGenericArguments()[1])}>";
        var item = Enumerable(t);
        if (item != null) return $"Array<{Ref(item)}>";
        if (typeof(IEnumerable).IsAssignableFrom(t)) return "Array<any>";
        var def = t.IsGenericType ? t.GetGenericTypeDefinition() : t;
        if (IsFramework(def) && !explicitType && !_declared.Contains(def)) return "any";
        if (!_declared.Contains(def)) { _declared.Add(def); _pending.Enqueue(def); }
        var name = Alias(ModuleOf(def)) + "." + Plain(def);
        return t.IsGenericType && !t.IsGenericTypeDefinition ? $"{name}<{string.Join(", ", t.GetGenericArguments().Select(Ref))}>" : name;
    }

    private static readonly FSharpOption<System.Reflection.BindingFlags> AllMembers =
        FSharpOption<System.Reflection.BindingFlags>.Some(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);

    private string Declare(Type t, StringBuilder sb)
    {
        var head = "export type " + Plain(t) + (t.IsGenericTypeDefinition ? "<" + string.Join(", ", t.GetGenericArguments().Select(a => a.Name)) + ">" : "");
        if (t.IsEnum)
            sb.Append($"export enum {Plain(t)} {{ ")
              .Append(string.Join(", ", Enum.GetNames(t).Select(n => $"{n} = {Convert.ToInt64(Enum.Parse(t, n))}"))).Append(" }\n");
        else if (FSharpType.IsUnion(t, AllMembers) && FSharpType.GetUnionCases(t, AllMembers) is { Length: 1 } single && single[0].GetFields().Length == 1)
            sb.Append(head).Append(" = ").Append(Ref(single[0].GetFields()[0].PropertyType)).Append('\n'); // written unwrapped
        else if (FSharpType.IsUnion(t, AllMembers))
            sb.Append(head).Append(" =\n").Append(string.Join("\n", FSharpType.GetUnionCases(t, AllMembers)
                .Select(c => $"  | {{ Case: \"{c.Name}\"" + (c.GetFields().Length == 0 ? "" : ", Fields: [" + string.Join(", ", c.GetFields().Select(f => Ref(f.PropertyType))) + "]") + " }")))
              .Append('\n');
        else
            sb.Append(head).Append(" = {\n")
              .Append(string.Concat(t.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => $"  {Camel(p.Name)}: {Ref(p.PropertyType)}\n"))).Append("}\n");
        return sb.ToString();
    }

    private static string Imports(IEnumerable<string> modules, string self) =>
        string.Concat(modules.Distinct().Where(m => m != self).OrderBy(m => m).Select(m => $"import * as {Alias(m)} from \"./{m}\"\n"));

    public void RenderTypesToDirectory(string directory, FSharpFunc<TsModule, FSharpFunc<StringBuilder, string>> postProcess)
    {
        Directory.CreateDirectory(directory);
        foreach (var group in _declared.GroupBy(ModuleOf))
        {
            var body = new StringBuilder();
            foreach (var t in group.OrderBy(Plain)) { Declare(t, body); body.Append('\n'); }
            var text = body.ToString().Replace(Alias(group.Key) + ".", "");
            var sb = new StringBuilder(Imports(_declared.Select(ModuleOf).Where(m => text.Contains(Alias(m) + ".")), group.Key)).Append('\n').Append(text);
            var module = new TsModule(group.Key);
            File.WriteAllText(Path.Combine(directory, group.Key + ".ts"), postProcess.Invoke(module).Invoke(sb));
        }
    }

    private static string FunctionName(ApiEndpoint e)
    {
        var parts = e.Route.Split('/', StringSplitOptions.RemoveEmptyEntries).Where(p => p != "api")
            .SelectMany(p => p.Split('-', '_', '.')).Where(p => p.Length > 0).ToList();
        var name = Camel(string.Concat(parts.Select(p => char.ToUpperInvariant(p[0]) + p[1..])));
        return new string(name.Where(char.IsLetterOrDigit).ToArray());
    }

    public void RenderApiToFile(string file, FSharpFunc<StringBuilder, string> postProcess)
    {
        var body = new StringBuilder();
        var names = new HashSet<string>();
        foreach (var e in _endpoints)
        {
            var name = FunctionName(e);
            if (!names.Add(name)) names.Add(name += e.Method.ToString());
            var hasInput = e.RequestType != null && e.RequestType != typeof(Unit);
            var pathParams = System.Text.RegularExpressions.Regex.Matches(e.Route, @"\{(\w+)[^}]*\}").Select(m => m.Groups[1].Value).ToList();
            var inputs = new List<string>();
            if (pathParams.Count > 0) inputs.Add("path: { " + string.Join(", ", pathParams.Select(p => p + ": string | number")) + " }");
            if (hasInput) inputs.Add($"request: {Ref(e.RequestType)}");
            var url = pathParams.Count == 0 ? $"\"{e.Route}\""
                : "`" + System.Text.RegularExpressions.Regex.Replace(e.Route, @"\{(\w+)[^}]*\}", "${path.$1}") + "`";
            body.Append($"export const {name} = ({string.Join(", ", inputs)}): Promise<{Ref(e.ResponseType)}> =>\n")
                .Append($"  callApi(\"{e.Method}\", {url}{(hasInput ? ", request" : "")})\n\n");
        }
        var sb = new StringBuilder(Imports(_declared.Select(ModuleOf), null)).Append('\n')
            .Append("async function callApi(method: string, url: string, request?: any): Promise<any> {\n")
            .Append("  const query = method === \"GET\" && request != null ? \"?\" + new URLSearchParams(request).toString() : \"\"\n")
            .Append("  const response = await fetch(url + query, {\n")
            .Append("    method, credentials: \"include\", headers: { \"Content-Type\": \"application/json\" },\n")
            .Append("    body: method === \"GET\" ? undefined : JSON.stringify(request ?? null),\n  })\n")
            .Append("  if (!response.ok) throw await response.json().catch(() => response.statusText)\n")
            .Append("  return response.json()\n}\n\n").Append(body);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file))!);
        File.WriteAllText(file, postProcess.Invoke(sb));
    }
}
