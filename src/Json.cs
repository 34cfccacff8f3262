using System.Collections.Generic;
using LitJson;

/// <summary>
/// JSON text to plain values: an object becomes a Dictionary&lt;string, object&gt; (indexing a
/// missing key through IDictionary gives null), an array a List&lt;object&gt;, and the rest
/// string, bool, long, double or null. Text that is not JSON gives null.
/// </summary>
public static class Json
{
    public static object Deserialize(string json)
    {
        if (string.IsNullOrEmpty(json))
            return null;

        try
        {
            return ToValue(JsonMapper.ToObject(json));
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object ToValue(JsonData data)
    {
        if (null == data)
            return null;

        if (data.IsObject)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            foreach (string key in data.Keys)
                dict[key] = ToValue(data[key]);
            return dict;
        }
        if (data.IsArray)
        {
            List<object> list = new List<object>();
            for (int i = 0; i < data.Count; ++i)
                list.Add(ToValue(data[i]));
            return list;
        }
        if (data.IsString) return (string)data;
        if (data.IsBoolean) return (bool)data;
        if (data.IsInt) return (long)(int)data;
        if (data.IsLong) return (long)data;
        if (data.IsDouble) return (double)data;
        return null;
    }
}
