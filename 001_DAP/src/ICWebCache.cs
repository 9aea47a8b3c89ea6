using System.IO;
using SELSATIX;
using UnityEngine;

/// <summary>
/// Web texts kept on the device, one file each under the app's data folder.
/// </summary>
public static class ICWebCache
{
    /// <summary>
    /// The cached text, or empty when nothing is cached under that name.
    /// </summary>
    public static string LoadCache(string _name)
    {
        return NLTextFile.ReadFileText(Path.Combine(Application.persistentDataPath, _name), NLTextFile.DefaultEncode);
    }
}
