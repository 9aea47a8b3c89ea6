using System.IO;

namespace Player
{
    /// <summary>
    /// Where the game finds its data and keeps its prefs on this machine, and the game server.
    /// </summary>
    public class Settings
    {
        /// <summary>001_DAP/Resources, found from the working folder up when not given.</summary>
        public string DataFolder = FindData();
        public string PrefsFile = "player.prefs";
        /// <summary>The game server, e.g. http://127.0.0.1:8765; none plays offline.</summary>
        public string ServerUrl;
        /// <summary>Where the tables are fetched first, the table's file name appended (e.g. http://127.0.0.1:8766/
        /// gives http://127.0.0.1:8766/Item.txt; @ reads the device cache, the prefs file's folder); none reads the
        /// game's own tables, which also stand in when a fetch fails.</summary>
        public string TableUrl;
        /// <summary>The challenge (1-3) chosen when sc_Challenge is started straight away.</summary>
        public int Challenge = 1;

        static string FindData()
        {
            for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
            {
                string data = Path.Combine(dir.FullName, "001_DAP", "Resources");
                if (Directory.Exists(data))
                    return data;
            }
            return "Resources";
        }
    }
}
