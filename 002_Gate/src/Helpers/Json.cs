/*
 * Thin wrappers over Newtonsoft.Json: ToObject parses the value's string form, and Stringify
 * serializes any object.
 */
using Newtonsoft.Json;
using System;

namespace Gate.Helpers
{
    public static class Json
    {
        public static T ToObject<T>(object value) => JsonConvert.DeserializeObject<T>(Convert.ToString(value!));

        public static string Stringify(object value) => JsonConvert.SerializeObject(value);
    }
}
