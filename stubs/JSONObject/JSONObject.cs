// Stand-in for the JSONObject library, written from what src/ calls: not the library's code.
// Parsing is handed on to LitJson; a node is indexed by key (object) or position (array), and a
// key or position that is not there gives null.
using LitJson;

public class JSONObject
{
    private readonly JsonData data;

    public JSONObject(string text) : this(JsonMapper.ToObject(text))
    {
    }

    private JSONObject(JsonData data)
    {
        this.data = data;
    }

    public JSONObject this[string key]
    {
        get { return data != null && data.IsObject && data.ContainsKey(key) ? new JSONObject(data[key]) : null; }
    }

    public JSONObject this[int index]
    {
        get { return data != null && data.IsArray && index >= 0 && index < data.Count ? new JSONObject(data[index]) : null; }
    }

    // The text of a string node; null for any other kind of node.
    public string str
    {
        get { return data != null && data.IsString ? (string)data : null; }
    }
}
