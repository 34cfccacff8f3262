// Stand-in for the game's servers: the console program that starts StandInServer.
//   dotnet run --project stubs/GameServer -- [--config src/Resources/server_config.json]
//       [--data FOLDER] [--game PORT] [--club PORT] [--versus PORT]
// The packet key ("packet_key") and the ports come from the client's server settings: the game
// port is the selected config's serverPort, the club and versus ports its clubPort and versusPort.
// A port given on the command line wins over the file.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string config = Path.Combine("src", "Resources", "server_config.json");
            string data = null;
            int? game = null, club = null, versus = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--config": config = args[i + 1]; break;
                    case "--data": data = args[i + 1]; break;
                    case "--game": game = int.Parse(args[i + 1]); break;
                    case "--club": club = int.Parse(args[i + 1]); break;
                    case "--versus": versus = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }

            string key = null;
            if (File.Exists(config))
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(config)))
                {
                    JsonElement root = doc.RootElement;
                    if (root.TryGetProperty("packet_key", out JsonElement k))
                        key = k.GetString();
                    JsonElement selected;
                    if (FindSelected(root, out selected))
                    {
                        game = game ?? Port(selected, "serverPort");
                        club = club ?? Port(selected, "clubPort");
                        versus = versus ?? Port(selected, "versusPort");
                    }
                }
            }
            else
            {
                Console.Error.WriteLine("no settings file " + config);
            }
            if (game == null || club == null || versus == null)
            {
                Console.Error.WriteLine("the game, club and versus ports are needed (settings or --game/--club/--versus)");
                return 2;
            }

            using (StandInServer server = new StandInServer(key, data))
            {
                server.Listen(ServerKind.Game, game.Value);
                server.Listen(ServerKind.Club, club.Value);
                server.Listen(ServerKind.Versus, versus.Value);
                Console.WriteLine("stand-in game server running; data folder: {0}. Ctrl+C stops it.", data ?? "(none)");
                using (ManualResetEvent stop = new ManualResetEvent(false))
                {
                    Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                    stop.WaitOne();
                }
            }
            return 0;
        }

        /// <summary>
        /// The config that "selected_config" names: the property of that name, or the object in a
        /// list that carries the name as one of its values.
        /// </summary>
        static bool FindSelected(JsonElement root, out JsonElement selected)
        {
            selected = default(JsonElement);
            if (!root.TryGetProperty("selected_config", out JsonElement name))
                return false;
            string wanted = name.ToString();
            foreach (JsonProperty p in root.EnumerateObject())
            {
                if (p.Value.ValueKind == JsonValueKind.Object && (p.Name == wanted || Names(p.Value, wanted)))
                {
                    selected = p.Value;
                    return true;
                }
                if (p.Value.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in p.Value.EnumerateArray())
                    {
                        if (item.ValueKind == JsonValueKind.Object && Names(item, wanted))
                        {
                            selected = item;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        static bool Names(JsonElement config, string wanted)
        {
            foreach (JsonProperty p in config.EnumerateObject())
                if (p.Value.ValueKind == JsonValueKind.String && p.Value.GetString() == wanted)
                    return true;
            return false;
        }

        static int? Port(JsonElement config, string name)
        {
            if (!config.TryGetProperty(name, out JsonElement value))
                return null;
            return value.ValueKind == JsonValueKind.Number ? value.GetInt32() : int.Parse(value.GetString());
        }
    }
}
