// Stand-in for ControlFreak2, the touch-controls asset (not a part of this project): CF2Input
// answers from the keys that the host holds down for a frame.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }
}
