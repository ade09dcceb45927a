// Stand-in for the rest of BestHTTP that src/ names only in `using` lines, plus the library's JSON decoding
// (objects -> Dictionary<string, object>, arrays -> List<object>, numbers -> double) used by the socket stand-in.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace BestHTTP
{
    /// <summary>Nothing of it is called; the namespace is imported.</summary>
    public static class HTTPManager { }
}

namespace BestHTTP.Cookies
{
    /// <summary>Nothing of it is called; the namespace is imported.</summary>
    public sealed class Cookie { }
}

namespace BestHTTP.Logger
{
    /// <summary>Nothing of it is called; the namespace is imported.</summary>
    public enum Loglevels { All, Information, Warning, Error, Exception, None }
}

namespace BestHTTP.SecureProtocol.Org.BouncyCastle.Asn1.Ocsp
{
    /// <summary>Nothing of it is called; the namespace is imported.</summary>
    public sealed class OcspResponse { }
}

namespace BestHTTP.JSON
{
    public static class Json
    {
        /// <summary>Turns parsed JSON into plain objects, as the library hands event arguments to handlers.</summary>
        internal static object FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var map = new Dictionary<string, object>();
                    foreach (var p in (JObject)token) map[p.Key] = FromToken(p.Value);
                    return map;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (var item in (JArray)token) list.Add(FromToken(item));
                    return list;
                case JTokenType.Integer:
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToString();
            }
        }
    }
}
