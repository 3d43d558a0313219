// Stand-in for Rewired's ReInput and Player: plain working code, not the vendor's.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        static readonly PlayerList _players = new PlayerList();

        public static PlayerList players
        {
            get { return _players; }
        }

        // Called by Engine.Frame at the end of every frame: a "down" lasts one frame.
        internal static void EndFrame()
        {
            foreach (Player p in _players.all.Values)
                p.EndFrame();
        }

        public class PlayerList
        {
            internal readonly Dictionary<int, Player> all = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId)
            {
                Player p;
                if (!all.TryGetValue(playerId, out p))
                {
                    p = new Player();
                    all.Add(playerId, p);
                }
                return p;
            }
        }
    }

    public class Player
    {
        readonly HashSet<string> held = new HashSet<string>();
        readonly HashSet<string> wentDown = new HashSet<string>();
        readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Host hook: press or release a button action.
        public void SetButton(string actionName, bool down)
        {
            if (down && held.Add(actionName))
                wentDown.Add(actionName);
            else if (!down)
                held.Remove(actionName);
        }

        // Host hook: set an axis action's value (stays until set again).
        public void SetAxis(string actionName, float value)
        {
            axes[actionName] = value;
        }

        public float GetAxis(string actionName)
        {
            float v;
            return axes.TryGetValue(actionName, out v) ? v : 0f;
        }

        public bool GetButtonDown(string actionName)
        {
            return wentDown.Contains(actionName);
        }

        internal void EndFrame()
        {
            wentDown.Clear();
        }
    }
}
