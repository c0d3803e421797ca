// Stand-in for the Unity player: it does the engine's part for the scene that holds AppodealClient,
// then takes the user's clicks as lines: a Lunar console action's name runs it, a button's name clicks it.
using LunarConsolePlugin;
using Obvarex.Joy.Modules.Advertisement.AppodealService.Code;
using Obvarex.Joy.Modules.Advertisement.AppodealService.Code.Example;
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
    public static class Player
    {
        public static void Main(string[] args)
        {
            StartScene(args.Length > 0 ? args[0] : null);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (LunarConsole.Actions.TryGetValue(line, out Action action))
                {
                    action();
                }
                else if (GameObject.Find(line)?.GetComponent<Button>() is Button button)
                {
                    button.Click();
                }
                else
                {
                    Console.WriteLine($"No such button or action: {line}");
                }
            }
        }

        // The scene: a GameObject holding AppodealClient with its configuration asset, started by the engine.
        public static void StartScene(string appId)
        {
            var configuration = new AppodealConfiguration();
            if (appId != null)
            {
                configuration.AppId = appId;
            }
            Component client = new GameObject(nameof(AppodealClient)).AddComponent(typeof(AppodealClient));
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(AppodealClient).GetField("configuration", flags).SetValue(client, configuration);
            typeof(AppodealClient).GetMethod("Start", flags).Invoke(client, null);
        }
    }
}
