// Stand-in for Easy Save 3 (ES3): keys and values kept in one JSON file, SaveFile.es3, under
// Application.persistentDataPath, written with Newtonsoft.Json (which handles int[,,]). Each key
// holds {"__type": ..., "value": ...} as ES3's own JSON does. The file is read on every call.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    const string FileName = "SaveFile.es3";

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FileName); }
    }

    static JObject ReadFile()
    {
        if (!File.Exists(FilePath)) { return null; }
        string json = File.ReadAllText(FilePath);
        if (json.Trim().Length == 0) { return new JObject(); }
        return JObject.Parse(json);
    }

    /// <summary>Stores VALUE under KEY, replacing what was there, and writes the file.</summary>
    public static void Save<T>(string KEY, T VALUE)
    {
        JObject root = ReadFile() ?? new JObject();
        root[KEY] = new JObject
        {
            ["__type"] = typeof(T).ToString(),
            ["value"] = VALUE == null ? JValue.CreateNull() : JToken.FromObject(VALUE)
        };
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, root.ToString(Formatting.Indented));
    }

    /// <summary>The value under KEY. A missing file or key throws, as in ES3.</summary>
    public static T Load<T>(string KEY)
    {
        JObject root = ReadFile();
        if (root == null)
        {
            throw new FileNotFoundException("File \"" + FilePath + "\" could not be found.", FilePath);
        }
        JToken entry;
        if (!root.TryGetValue(KEY, out entry))
        {
            throw new KeyNotFoundException("Key \"" + KEY + "\" was not found in file \"" + FileName + "\".");
        }
        JToken value = entry is JObject && entry["value"] != null ? entry["value"] : entry;
        return value.ToObject<T>();
    }

    public static bool KeyExists(string KEY)
    {
        JObject root = ReadFile();
        return root != null && root.ContainsKey(KEY);
    }

    /// <summary>Deletes SaveFile.es3 (all keys). No file is no error.</summary>
    public static void DeleteFile()
    {
        if (File.Exists(FilePath)) { File.Delete(FilePath); }
    }
}
