// Stand-in for Unity's Input and KeyCode (not the real engine). There is no device here: the console
// player and the tests feed it with the stand-in-only PressKey and SetMouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static bool mouseWanted;
        private static bool mouseHeld;
        private static bool mouseDown;
        private static bool mouseUp;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// A key press or a mouse press in this frame.
        /// </summary>
        public static bool anyKeyDown { get; private set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        /// <summary>
        /// Stand-in only: GetKeyDown(key) and anyKeyDown are true during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        /// <summary>
        /// Stand-in only: the (left) mouse button / finger is held or not, at position. The next
        /// frame derives GetMouseButtonDown/Up from the change; a press also sets anyKeyDown.
        /// </summary>
        public static void SetMouse(bool held, Vector3 position)
        {
            mouseWanted = held;
            mousePosition = position;
        }

        internal static void BeginFrame()
        {
            keysDown = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
            mouseDown = mouseWanted && !mouseHeld;
            mouseUp = !mouseWanted && mouseHeld;
            mouseHeld = mouseWanted;
            anyKeyDown = keysDown.Count > 0 || mouseDown;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = false;
            mouseUp = false;
            anyKeyDown = false;
        }

        internal static void Clear()
        {
            EndFrame();
            pendingKeys.Clear();
            mouseWanted = false;
            mouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
