// The example host: plays what Unity and the phone app do around the game's scripts (frames, scenes' root
// objects, input, native messages, camera pictures) and prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string server = null, platform = null, scene = null;
        int? seed = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--server": server = args[++i]; break;
                case "--platform": platform = args[++i]; break;
                case "--seed": seed = int.Parse(args[++i]); break;
                default: scene = args[i]; break;
            }
        }
        if (scene == null)
        {
            Console.Error.WriteLine("usage: example [--server REPLIES.json] [--platform Android|IPhonePlayer] [--seed N] SCENE");
            return 2;
        }
        // Without a replies file the server stand-in answers nothing, so no request leaves this machine.
        using (GameServer gameServer = server == null ? new GameServer(new Newtonsoft.Json.Linq.JObject()) : new GameServer(server))
        {
            Launcher.Start(scene, gameServer.Address, platform, seed);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                try { Launcher.Command(line); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
        }
        return 0;
    }
}
