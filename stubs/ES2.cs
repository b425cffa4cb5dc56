// Stand-in for Easy Save 2 (class ES2): a real replacement that writes each object as JSON
// (Newtonsoft.Json) to a file named by its key under Application.persistentDataPath.
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public static class ES2
{
    static string pathOf(string _key) => Path.Combine(Application.persistentDataPath, _key);

    public static void Init() => Directory.CreateDirectory(Application.persistentDataPath);

    public static bool Exists(string _key) => File.Exists(pathOf(_key));

    public static void Save<T>(T _obj, string _key) => File.WriteAllText(pathOf(_key), JsonConvert.SerializeObject(_obj, Formatting.Indented));

    public static T Load<T>(string _key) => JsonConvert.DeserializeObject<T>(File.ReadAllText(pathOf(_key)));

    /// <summary>
    /// Fills the given object in place.
    /// </summary>
    public static void Load<T>(string _key, T _obj) => JsonConvert.PopulateObject(File.ReadAllText(pathOf(_key)), _obj);
}
