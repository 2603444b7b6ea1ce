// Stand-in for the Unity engine (UnityEngine): Debug, PlayerPrefs, Application, AudioSource and AudioListener.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
    }

    /// <summary>
    /// This stub keeps only int values, in a text file of key=value lines, whereas Unity's
    /// PlayerPrefs also stores floats and strings.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> s_values = new Dictionary<string, int>();
        private static string s_loadedPath;

        private static string CurrentPath()
        {
            string env = Environment.GetEnvironmentVariable("CAFE_PLAYERPREFS");
            if (!string.IsNullOrEmpty(env)) return env;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CafeGame", "playerprefs.txt");
        }

        private static string Ensure()
        {
            string path = CurrentPath();
            if (path == s_loadedPath) return path;
            s_values.Clear();
            s_loadedPath = path;
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq <= 0) continue;
                    if (int.TryParse(line.Substring(eq + 1).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v))
                        s_values[line.Substring(0, eq)] = v;
                }
            }
            return path;
        }

        public static bool HasKey(string key) { Ensure(); return s_values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            Ensure();
            return s_values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Ensure(); s_values[key] = value; }

        public static void Save()
        {
            string path = Ensure();
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            var lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in s_values)
                lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The process exits at once here. Unity quits after the current frame and sends
        /// OnApplicationQuit first, which never happens in this stub.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Environment.Exit(0);
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        private static readonly List<AudioSource> s_all = new List<AudioSource>();

        private bool m_playing, m_paused;
        private double m_time;
        private List<(AudioClip clip, double left)> m_oneShots = new List<(AudioClip, double)>();

        public AudioClip clip { get; set; }
        /// <summary>
        /// This stub accepts any value, while Unity clamps an AudioSource volume to the range 0 to
        /// 1.
        /// </summary>
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => m_playing;

        /// The one-shot clips still sounding (for a host to show; nothing is heard).
        public IEnumerable<AudioClip> oneShots
        {
            get
            {
                var list = new List<AudioClip>();
                foreach (var s in m_oneShots) list.Add(s.clip);
                return list;
            }
        }

        public AudioSource() { s_all.Add(this); }

        internal override void OnCloned()
        {
            base.OnCloned();
            m_oneShots = new List<(AudioClip, double)>(m_oneShots);
            s_all.Add(this);
        }

        public void Play()
        {
            m_time = 0;
            m_paused = false;
            m_playing = clip != null;
        }

        public void Pause()
        {
            if (m_playing) { m_playing = false; m_paused = true; }
        }

        public void UnPause()
        {
            if (m_paused) { m_paused = false; m_playing = clip != null; }
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
            m_time = 0;
            m_oneShots.Clear();
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            m_oneShots.Add((clip, clip.length));
        }

        internal static void AdvanceAll(float dt)
        {
            foreach (AudioSource a in s_all.ToArray())
            {
                if (!a) { s_all.Remove(a); continue; }
                a.Advance(dt);
            }
        }

        private void Advance(float dt)
        {
            if (m_paused) return;
            // A looping source plays until stopped; only a single play runs out.
            if (m_playing && !loop) m_time += dt;
            if (m_playing && (clip == null || (!loop && m_time + 1e-6 >= clip.length)))
            {
                m_playing = false;
                m_time = 0;
            }
            for (int i = 0; i < m_oneShots.Count; i++)
            {
                double left = m_oneShots[i].left - dt;
                if (left <= 1e-6) m_oneShots.RemoveAt(i--);
                else m_oneShots[i] = (m_oneShots[i].clip, left);
            }
        }
    }
}
