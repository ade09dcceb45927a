// Stand-in for the JSONObject plug-in: a mutable JSON tree that parses and prints through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    Type type = Type.NULL;
    List<JSONObject> list;   // values of an OBJECT or ARRAY
    List<string> keys;       // field names of an OBJECT, parallel to list
    JValue value;            // a STRING, NUMBER or BOOL

    public JSONObject() { }

    public JSONObject(Type t)
    {
        type = t;
        if (t == Type.OBJECT || t == Type.ARRAY) { list = new List<JSONObject>(); }
        if (t == Type.OBJECT) { keys = new List<string>(); }
    }

    // Parses JSON text; text that is not JSON gives a NULL object, as callers hand in raw strings too.
    public JSONObject(string text)
    {
        JToken token = null;
        if (!string.IsNullOrEmpty(text))
        {
            try
            {
                var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double };
                token = JToken.ReadFrom(reader);
            }
            catch (JsonException) { token = null; }
        }
        if (token != null) { CopyFrom(FromToken(token)); }
    }

    void CopyFrom(JSONObject o)
    {
        type = o.type; list = o.list; keys = o.keys; value = o.value;
    }

    static JSONObject FromToken(JToken token)
    {
        var o = new JSONObject();
        switch (token.Type)
        {
            case JTokenType.Object:
                o.type = Type.OBJECT; o.list = new List<JSONObject>(); o.keys = new List<string>();
                foreach (var p in ((JObject)token).Properties()) { o.keys.Add(p.Name); o.list.Add(FromToken(p.Value)); }
                break;
            case JTokenType.Array:
                o.type = Type.ARRAY; o.list = new List<JSONObject>();
                foreach (var t in (JArray)token) { o.list.Add(FromToken(t)); }
                break;
            case JTokenType.Integer:
            case JTokenType.Float:
                o.type = Type.NUMBER; o.value = new JValue(((JValue)token).Value);
                break;
            case JTokenType.Boolean:
                o.type = Type.BOOL; o.value = new JValue((bool)token);
                break;
            case JTokenType.Null:
            case JTokenType.Undefined:
                break;
            case JTokenType.String:
                o.type = Type.STRING; o.value = new JValue((string)token);
                break;
            default:
                o.type = Type.STRING; o.value = new JValue(token.ToString());
                break;
        }
        return o;
    }

    JToken ToToken()
    {
        switch (type)
        {
            case Type.OBJECT:
                var obj = new JObject();
                for (int i = 0; i < list.Count; i++) { obj[keys[i]] = ToToken(list[i]); }
                return obj;
            case Type.ARRAY:
                var arr = new JArray();
                foreach (var item in list) { arr.Add(ToToken(item)); }
                return arr;
            case Type.NUMBER:
                return WholeNumber(value);
            case Type.STRING:
            case Type.BOOL:
                return new JValue(value);
            default:
                return JValue.CreateNull();
        }
    }

    static JToken ToToken(JSONObject o)
    {
        return o == null ? JValue.CreateNull() : o.ToToken();
    }

    // Whole numbers print without a decimal point (2, not 2.0).
    static JValue WholeNumber(JValue v)
    {
        if (v.Type == JTokenType.Float)
        {
            double d = Convert.ToDouble(v.Value, CultureInfo.InvariantCulture);
            if (d == Math.Floor(d) && Math.Abs(d) < 9e15) { return new JValue((long)d); }
        }
        return new JValue(v);
    }

    static JSONObject Make(Type t, object v)
    {
        var o = new JSONObject();
        o.type = t; o.value = new JValue(v);
        return o;
    }

    // Adding to a NULL object turns it into an OBJECT (AddField) or an ARRAY (Add).
    void Become(Type t)
    {
        if (type == Type.NULL) { type = t; list = new List<JSONObject>(); if (t == Type.OBJECT) { keys = new List<string>(); } }
    }

    public void Add(JSONObject obj)
    {
        Become(Type.ARRAY);
        list.Add(obj);
    }

    public void Add(string s) { Add(s == null ? new JSONObject() : Make(Type.STRING, s)); }

    public void AddField(string name, JSONObject obj)
    {
        Become(Type.OBJECT);
        keys.Add(name);
        list.Add(obj);
    }

    public void AddField(string name, string s) { AddField(name, s == null ? new JSONObject() : Make(Type.STRING, s)); }
    public void AddField(string name, int n) { AddField(name, Make(Type.NUMBER, (long)n)); }
    public void AddField(string name, bool b) { AddField(name, Make(Type.BOOL, b)); }

    // The value of a field, or null when there is no such field.
    public JSONObject GetField(string name)
    {
        if (type != Type.OBJECT) { return null; }
        int i = keys.IndexOf(name);
        return i < 0 ? null : list[i];
    }

    public bool HasField(string name)
    {
        return type == Type.OBJECT && keys.Contains(name);
    }

    // Number of fields of an OBJECT or items of an ARRAY; 0 for anything else.
    public int Count
    {
        get { return list == null ? 0 : list.Count; }
    }

    // The n-th item of an ARRAY, or the n-th field value of an OBJECT.
    public JSONObject this[int index]
    {
        get { return list[index]; }
    }

    // Compact JSON; a string value prints with its quotes.
    public override string ToString()
    {
        return ToToken().ToString(Formatting.None);
    }

    public string Print()
    {
        return ToString();
    }
}
