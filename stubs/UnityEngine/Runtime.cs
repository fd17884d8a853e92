// Plain stand-in for the Unity engine's clock, input, screen, application, log and PlayerPrefs:
// the clock is simulated and the host sets what is pressed, held or touched for a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine.UI { }

namespace UnityEngine
{
    public static class Time
    {
        static float _timeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub, while Unity lets code set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get { return _timeScale; } set { _timeScale = value; } }

        // Real time always runs; game time runs at timeScale.
        internal static void Advance(float seconds)
        {
            realtimeSinceStartup += seconds;
            deltaTime = seconds * _timeScale;
            time += deltaTime;
        }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, A, D, S, W, F12 }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static Vector3 mousePosition { get; set; }

        #region Host
        /// <summary>Presses a key for the next frame: down and held.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); }
        public static void SetMouseButton(bool pressed) { if (pressed) mouseDown = true; else mouseUp = true; }
        public static void SetTouch(Touch touch) { touches = new[] { touch }; }
        internal static void EndFrame() { down.Clear(); mouseDown = mouseUp = false; touches = new Touch[0]; }
        #endregion

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 is answered here and any other button gives false, while Unity reports
        /// every mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        /// <summary>
        /// Only "Jump" is known here, bound to Space, and any other name gives false, while Unity
        /// reads the buttons set in its input manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Jump" && down.Contains(KeyCode.Space); }
        public static float GetAxisRaw(string axisName)
        {
            // Only "Horizontal" is read, and from keys pressed this frame, while Unity reads any
            // configured axis from the keys held.
            if (axisName != "Horizontal") return 0;
            float v = 0;
            if (down.Contains(KeyCode.LeftArrow) || down.Contains(KeyCode.A)) v -= 1;
            if (down.Contains(KeyCode.RightArrow) || down.Contains(KeyCode.D)) v += 1;
            return v;
        }
    }

    public enum ScreenOrientation { Portrait }

    public static class Screen
    {
        public static int width = 540;
        public static int height = 960;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum DeviceType { Desktop }

    public static class SystemInfo
    {
        /// <summary>
        /// Always Desktop here, while Unity reports the real device.
        /// </summary>
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, while Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Only raises the loop's flag, while Unity closes the player.
        /// </summary>
        public static void Quit() { PlayerLoop.quitRequested = true; }
        public static void LoadLevel(int index) { PlayerLoop.LoadScene(index); }

        /// <summary>No renderer here: writes a blank PNG of the screen's size × superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[w + 1];
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, w); BigEndian(header, 4, h);
            header[8] = 8; // 8-bit greyscale
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            File.WriteAllBytes(filename, png.ToArray());
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8); s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (var b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in a file: PLAYERPREFS_FILE, else PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            return values;
        }

        public static string GetString(string key, string defaultValue = "") { return Values().TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values()[key] = value; }
        public static void Save() { File.WriteAllLines(path, Values().Select(p => p.Key + "\t" + p.Value)); }
        public static void DeleteAll() { values = new Dictionary<string, string>(); Save(); }
    }

    public enum HideFlags { DontSave = 52 }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class ExecuteInEditMode : Attribute { }
}
