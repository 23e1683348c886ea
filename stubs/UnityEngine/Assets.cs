// Stand-in for the Unity engine (UnityEngine): assets. Art and sound are blank placeholders named after the field that
// holds them; text assets are read from the game's data files (src/**/Resources/) copied beside the program.
using System;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect = new Rect(0f, 0f, 100f, 100f);
        public Rect textureRect { get { return rect; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name, rect = rect };
        }
    }

    public class Texture2D : Object
    {
        public int width = 100, height = 100;
    }

    public class Material : Object { }

    public class TextAsset : Object
    {
        public string text = "";
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            string src = Path.Combine(AppContext.BaseDirectory, "src");
            if (!Directory.Exists(src)) return null;
            foreach (string dir in Directory.GetDirectories(src, "Resources", SearchOption.AllDirectories))
            {
                string folder = Path.Combine(dir, Path.GetDirectoryName(path));
                if (!Directory.Exists(folder)) continue;
                // Every non-.cs match becomes a TextAsset here; Unity returns the asset's own
                // type.
                foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
                    if (!file.EndsWith(".cs")) return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            return null;
        }
    }
}
