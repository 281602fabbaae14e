/*
 * Holds two plain classes. FunctionParameters carries a data item, a pattern and a loosely typed
 * parameter object. ConverterFunction pairs a function that turns such a holder into a string with
 * optional functions that read settings from a string and write them back to one.
 */
using System;
using Jalbeno.Core.FieldConverter.Tools;

namespace Jalbeno.Core.FieldConverter {
    internal class FunctionParameters<T> {
        public T Data { get; set; }

        public string Pattern { get; set; }

        public object Parameters { get; set; }
    } // public class FunktionParameter<T>

    internal class ConverterFunction <T>{
        /// <summary>
        /// Leaves both settings functions null, so code using this constructor's result must check
        /// them before invoking.
        /// </summary>
        public ConverterFunction(Func<FunctionParameters<T>, string> dataFunc) : this(dataFunc, null, null) {

        }
        public ConverterFunction(Func<FunctionParameters<T>, string> dataFunc, Func<string, object> getSettingsFunc,
            Func<object, string> setSettingsFunc) {
            DataFunc = dataFunc;
            GetSettingsFunc = getSettingsFunc;
            SetSettingsFunc = setSettingsFunc;
        } // public ConvertField(Func<FunctionParameters<T>, string> dataFunc, Func<string, object> functionParameterFunc, Func<FunctionParameters<T>, string> setFunctionParameterFunc)

        public Func<FunctionParameters<T>, string> DataFunc { get; set; }

        /// <summary>
        /// Takes a settings string and yields the object form; SetSettingsFunc has the opposite
        /// signature.
        /// </summary>
        public Func<string, object> GetSettingsFunc { get; set; }

        public Func<object, string> SetSettingsFunc { get; set; }
    } // public class ConvertField<T>
} // namespace Jalbeno.Core.FieldConverter
