/*
 * Evaluates an expression taken from the field setting's pattern and returns its result as text
 * through the single field "eval". The converter's own data is an empty string that the field
 * never reads. The work happens in the shared default evaluator context and the expression cache.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.ExpressionEvaluator;

namespace Jalbeno.Core.FieldConverter.Converter;

public class ExpressionConverter : ConverterBase<string>
{
  public ExpressionConverter() : base(string.Empty)
  {
  }

  public override string FieldNamePrefix => "expression.";

  public override Dictionary<string, Framework.Converter.Interfaces.IConverterField> Fields => FieldsDictionary;

  private static Dictionary<string, Framework.Converter.Interfaces.IConverterField> FieldsDictionary = new(System.StringComparer.OrdinalIgnoreCase)
  {
    {
      "eval", new DynamicConverterField<string>("eval",
        (string s, Framework.Converter.Interfaces.IConverterFieldSetting setting) =>
        {
          // prüft ob eine berechtungsvariable vorhanden ist
          if (string.IsNullOrEmpty(setting.Pattern)) return string.Empty;

          //benutderdefinierten funktionen
          Context context = Context.Default;
          // Context.Default is shared, so each evaluation resets it and registers "nguid" again
          // before the cached expression runs.
          context.Reset();
          context.Functions.Add("nguid", new StaticFunction("nguid",
            parameters =>
            {
              Guid output = Guid.NewGuid();
              // An optional first argument is passed to Guid.ToString as the format, so "N" yields
              // 32 hex digits without hyphens. Without an argument, the default hyphenated form is
              // returned.
              if (parameters.Length > 0)
              {
                return output.ToString(parameters[0].ToString());
              }

              return output.ToString();
            }, 0, 1));
          // Parsed expressions are cached by their pattern text, so a repeated pattern skips
          // parsing. Parse errors give an empty string.
          Expression expression = ExpressionCache.Default.GetOrAddExpression(setting.Pattern);
          if (expression.Errors.Count > 0) return string.Empty;

          object erg = expression.Eval();
          // Errors raised during evaluation, or a null result, also give an empty string instead
          // of an exception.
          if (expression.Errors.Count > 0 || erg == null) return string.Empty;

          return erg.ToString();
        })
    }
  };
}
