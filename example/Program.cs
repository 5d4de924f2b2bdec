using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The startup scene's objects, made in code as the scene holds them.
/// </summary>
public static class Scene
{
    /// <summary>
    /// "Startup" carries the skybox materials (temMat, blank placeholders under Resources/Skybox);
    /// "ClientDaemon" boots the program in its Awake.
    /// </summary>
    public static GameObject Create()
    {
        GameObject startup = new GameObject("Startup");
        temMat mats = startup.AddComponent<temMat>();
        mats.familySkyLeft = Resources.Load<Material>("Skybox/familySkyLeft");
        mats.familySkyRight = Resources.Load<Material>("Skybox/familySkyRight");
        mats.videoSkyLeft = Resources.Load<Material>("Skybox/videoSkyLeft");
        mats.videoSkyRight = Resources.Load<Material>("Skybox/videoSkyRight");
        GameObject daemon = new GameObject("ClientDaemon");
        daemon.AddComponent<ClientDaemon>();
        return daemon;
    }
}

/// <summary>
/// The Unity player's and the Android app's part: runs frames and the commands, one a line, from a
/// file or stdin.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "dvrplayer-example");
        Directory.CreateDirectory(Host.PersistentDataPath);

        // The scene starts at the first command that is not an answer or a platform, so that these,
        // given first (e.g. getJumpInfo), are there for the boot.
        bool started = false;
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            string[] words = line.Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (!started && words[0] != "answer" && words[0] != "platform")
                {
                    Start();
                    started = true;
                }
                if (!Run(words))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        if (!started)
        {
            Start();
        }
    }

    static void Start()
    {
        Scene.Create();
        Host.Frames(2);
    }

    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "frames":
                Host.Frames(int.Parse(words[1]));
                break;
            case "wait":
                // Frames paced in real time too, for the player's System.Timers clock.
                float seconds = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
                for (float t = 0f; t < seconds; t += 1f / 60f)
                {
                    Host.Frame();
                    System.Threading.Thread.Sleep(16);
                }
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                Host.Press(key);
                Host.Frame();
                Host.Release(key);
                Host.Frame();
                break;
            case "send":
                string text = words.Length > 3 ? words[3] : "";
                if (text.StartsWith("@"))
                {
                    text = File.ReadAllText(text.Substring(1));
                }
                Host.SendMessage(words[1], words[2], text);
                Host.Frame();
                break;
            case "platform":
                Host.Platform = words[1] == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
                break;
            case "answer":
                Host.Answer(words[1], string.Join(" ", words, 2, words.Length - 2));
                break;
            case "click":
                Host.Click(words[1]);
                Host.Frame();
                break;
            case "enter":
                Host.Enter(words[1]);
                Host.Frame();
                break;
            case "exit":
                Host.Exit(words[1]);
                Host.Frame();
                break;
            case "show":
                Host.Show(words.Length > 1 ? words[1] : null);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }
}
