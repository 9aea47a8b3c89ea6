using System.IO;
using Player;
using Xunit;

// The engine is one per process: game tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game on a scene as the player program does, with a fresh prefs file; _setup may set the
/// other settings (server, tables) first.
/// </summary>
public static class Play
{
    public static Settings Start(string _scene, string _prefs = null, System.Action<Settings> _setup = null)
    {
        Settings settings = new Settings();
        settings.PrefsFile = Path.Combine(Directory.CreateTempSubdirectory().FullName, "test.prefs");
        if (_prefs != null)
            File.WriteAllText(settings.PrefsFile, _prefs);
        _setup?.Invoke(settings);
        // The player starts in a new process; the tests share one, so the game's state kept in statics
        // starts afresh here.
        BD.GameState = BD.NBGameState.gsPause;
        GameData.ADInterval = 0;
        FailedExcitation.IsExcitation = false;
        typeof(DAP.DAPLog).GetField("__LOG", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, string.Empty);
        Game.Start(_scene, settings, null);
        return settings;
    }

    /// <summary>
    /// Points the settings at a copy of the game's data folder with one data file's text edited.
    /// </summary>
    public static void EditData(Settings _settings, string _file, System.Func<string, string> _edit)
    {
        string data = Directory.CreateDirectory(Path.Combine(Directory.CreateTempSubdirectory().FullName, "Data")).FullName;
        foreach (string f in Directory.GetFiles(Path.Combine(_settings.DataFolder, "Data")))
            File.Copy(f, Path.Combine(data, Path.GetFileName(f)));
        string file = Path.Combine(data, _file);
        File.WriteAllText(file, _edit(File.ReadAllText(file)));
        _settings.DataFolder = Path.GetDirectoryName(data);
    }

    /// <summary>
    /// Runs script lines, one per string.
    /// </summary>
    public static void Do(params string[] _lines)
    {
        foreach (string line in _lines)
            Game.Exec(line);
    }
}
