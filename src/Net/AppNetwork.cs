using LitJson;
using UnityEngine;

/// <summary>
/// The app's side of the network that NetworkManager.Initialize takes: the packet key of the
/// server settings (server_config's "packet_key", which the stand-in server reads too), and an
/// object kept across scenes whose Update runs NetworkManager.Update once a frame.
/// </summary>
public class AppNetwork
{
    public string packetKey { get; set; }

    public AppNetwork()
    {
        TextAsset settings = (TextAsset)Resources.Load("server_config", typeof(TextAsset));
        if (settings != null)
        {
            JsonData json = JsonMapper.ToObject(settings.text);
            if (json.ContainsKey("packet_key"))
                packetKey = (string)json["packet_key"];
        }
        if (string.IsNullOrEmpty(packetKey))
            Debug.LogError("[NET] server_config has no packet_key: encrypted packets cannot be sent");

        GameObject go = new GameObject("AppNetwork");
        Object.DontDestroyOnLoad(go);
        go.AddComponent<Pump>();
    }

    private class Pump : MonoBehaviour
    {
        private void Update()
        {
            Singleton<NetworkManager>.Inst.Update();
        }
    }
}
