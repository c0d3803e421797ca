// Stand-in for the Lunar console plug-in: it keeps the registered actions by name for the player to run.
using System;
using System.Collections.Generic;

namespace LunarConsolePlugin
{
    public static class LunarConsole
    {
        public static readonly Dictionary<string, Action> Actions = new Dictionary<string, Action>();

        public static void RegisterAction(string name, Action action)
        {
            Actions[name] = action;
        }
    }
}
