// The start: the Unity player's part, headless. Points the client at the server stand-in on
// loopback, registers the scene rosters, loads the first scene and runs frames; reads typed lines
// ("click NAME" sends OnClick to that object as NGUI's touch does, "type NAME TEXT" sets the text of
// that object's UILabel as NGUI's input field does, "show NAME" prints that object's UILabel text,
// the only look at the screen, "quit" ends).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Start
{
    public static class Program
    {
        /// <summary>
        /// Sets the data folder, starts the server stand-in on 127.0.0.1, points the game's own
        /// ApplyServerInfo setting at it, registers the rosters and loads the first scene.
        /// </summary>
        public static GameCloudServer.Server Boot(string dataPath)
        {
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;

            GameCloudServer.Server server = new GameCloudServer.Server { Log = msg => Console.WriteLine("[server] " + msg), StateFile = Path.Combine(dataPath, "ServerState.json") };
            int port = server.Start(0);

            PlayerPrefs.SetString("ApplyServerInfo", "{\"Name\":\"App1\",\"Host\":\"127.0.0.1\",\"Port\":" + port
                + ",\"AppID\":\"1234\",\"AppKey\":\"5678\",\"FbAppID\":\"YOUR_FACEBOOK_APP_ID\",\"FbKeyHash\":\"\"}");
            OutputMessanger.SetOutput((msg, type, time) => Console.WriteLine(msg));

            Rosters.Register();
            Application.LoadLevel(Rosters.First);
            return server;
        }

        /// <summary>Sends OnClick to the live object of that name; false when there is none or the
        /// code has switched its collider off (NGUI's touch misses such a button).</summary>
        public static bool Click(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null || (go.collider != null && !go.collider.enabled)) return false;
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return true;
        }

        /// <summary>Sets the text of the live object's UILabel, as NGUI's input field does when the player types.</summary>
        public static bool Type(string name, string text)
        {
            UILabel label = Label(name);
            if (label == null) return false;
            label.text = text;
            return true;
        }

        /// <summary>The live object's UILabel (what "show" prints); null when there is none.</summary>
        public static UILabel Label(string name)
        {
            GameObject go = GameObject.Find(name);
            return go == null ? null : go.GetComponent<UILabel>();
        }

        public static void Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RunnerGameStart");
            GameCloudServer.Server server = Boot(data);
            Console.WriteLine("Player data in " + data + ". Type \"click NAME\" (e.g. click BtnStart, then click BtnStory), \"type NAME TEXT\", \"show NAME\" or \"quit\".");

            BlockingCollection<string> lines = new BlockingCollection<string>();
            new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.Add("quit"); }) { IsBackground = true }.Start();
            GameObject input = new GameObject("_input_");
            ((TypedInput)input.AddComponent(typeof(TypedInput))).Lines = lines;
            GameObject.DontDestroyOnLoad(input);

            while (!TypedInput.Quit && !EngineHost.QuitRequested)
            {
                try { EngineHost.Frame(); }
                catch (Exception e) { Console.WriteLine(e); }
                Thread.Sleep(33);
            }
            PlayerPrefs.Save();
            server.Stop();
        }
    }

    /// <summary>The typed lines, taken in a frame's Update as NGUI takes a touch: after the scene's Start.</summary>
    public class TypedInput : MonoBehaviour
    {
        public static bool Quit;
        public BlockingCollection<string> Lines;

        void Update()
        {
            string line;
            while (!Quit && Lines.TryTake(out line))
            {
                line = line.Trim();
                if (line == "quit") Quit = true;
                else if (line.StartsWith("click "))
                    Console.WriteLine(Program.Click(line.Substring(6).Trim()) ? "> clicked " + line.Substring(6).Trim() : "> no live object (or a greyed-out button) " + line.Substring(6).Trim());
                else if (line.StartsWith("type "))
                {
                    string[] words = line.Substring(5).Trim().Split(' ', 2);
                    string text = words.Length > 1 ? words[1] : "";
                    Console.WriteLine(Program.Type(words[0], text) ? "> typed into " + words[0] : "> no live label " + words[0]);
                }
                else if (line.StartsWith("show "))
                {
                    string name = line.Substring(5).Trim();
                    UILabel label = Program.Label(name);
                    Console.WriteLine(label != null ? "> " + name + ": " + label.text : "> no live label " + name);
                }
            }
        }
    }
}
