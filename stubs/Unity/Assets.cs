// A stand-in for the Unity engine's Resources folder and its sound device.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine.UIElements;

namespace UnityEngine
{
    /// <summary>
    /// Reads the Resources folder beside the binaries: .uxml gives a VisualTreeAsset, .txt a
    /// TextAsset, .json the ScriptableObject type asked for, .png a Texture2D known by its name
    /// alone. What is absent gives null.
    /// </summary>
    public static class Resources
    {
        private static readonly JsonSerializerOptions json = new()
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() }
        };

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        private static string Extension(Type type) =>
            type == typeof(VisualTreeAsset) ? ".uxml"
            : type == typeof(TextAsset) ? ".txt"
            : type == typeof(Texture2D) ? ".png"
            : typeof(ScriptableObject).IsAssignableFrom(type) ? ".json"
            : null;

        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(Root, path + Extension(typeof(T)));
            return Extension(typeof(T)) != null && File.Exists(file) ? (T)Read(typeof(T), file) : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(Root, path);
            if (Extension(typeof(T)) == null || !Directory.Exists(folder)) return Array.Empty<T>();
            return Directory.GetFiles(folder, "*" + Extension(typeof(T))).Order()
                .Select(file => (T)Read(typeof(T), file)).ToArray();
        }

        private static Object Read(Type type, string file)
        {
            var text = type == typeof(Texture2D) ? null : File.ReadAllText(file);
            var asset = type == typeof(Texture2D) ? new Texture2D()
                : type == typeof(VisualTreeAsset) ? new VisualTreeAsset(text)
                : type == typeof(TextAsset) ? new TextAsset { text = text }
                : (Object)JsonSerializer.Deserialize(text, type, json);
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A silent placeholder that lasts lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new() { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>The sound device logs every clip that starts as "♪ clip name".</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        private double endsAt = double.MinValue;

        public bool isPlaying => Runtime.now < endsAt;

        public void Play()
        {
            endsAt = Runtime.now + clip.length;
            PlayClipAtPoint(clip, Vector3.zero);
        }

        public void Stop() => endsAt = double.MinValue;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("♪ " + clip.name);
    }
}
