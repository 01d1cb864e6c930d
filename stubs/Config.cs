// Stand-in for the host's MediaPortal.Configuration library, which can't be had here.
// Its folders come from the environment variable MEDIAPORTAL_DIR (default: the program's own
// folder): the skins lie in its "skin" folder, the language files in its "language" folder,
// the settings files in the folder itself.
using System;
using System.IO;

namespace MediaPortal.Configuration
{
    public static class Config
    {
        public enum Dir { Config, Skin, Language }

        public static string GetFolder(Dir dir)
        {
            string root = Environment.GetEnvironmentVariable("MEDIAPORTAL_DIR");
            if (string.IsNullOrEmpty(root)) { root = AppDomain.CurrentDomain.BaseDirectory; }
            if (dir == Dir.Skin) { return Path.Combine(root, "skin"); }
            return dir == Dir.Language ? Path.Combine(root, "language") : root;
        }

        public static string GetFile(Dir dir, string name)
        {
            return Path.Combine(GetFolder(dir), name);
        }
    }
}

// The editor names this namespace of the host's, but uses nothing in it.
namespace MediaPortal.Util
{
}
