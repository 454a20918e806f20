using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Thin wrapper over PlayerPrefs keyed by name. The string overload stores text exactly as given,
/// so callers do their own JSON encoding.
/// </summary>
public class GameSaveData : Singleton<GameSaveData>
{
    /// <summary>
    /// Saves the data.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="data">Data.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public void Save<T>(string name, T data)
    {
        string jdata = string.Empty;
        PlayerPrefs.SetString(name, jdata);
    }

    /// <summary>
    /// Saves the data.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="data">Data.</param>
    public void Save(string name, string data)
    {
        PlayerPrefs.SetString(name, data);
    }

    /// <summary>
    /// Load the specified name.
    /// </summary>
    /// <param name="name">Name.</param>
    public string Load(string name)
    {
        // Gives an empty string for a key that was never saved, and callers read that as no stored
        // data.
        return PlayerPrefs.GetString(name);
    }

    /// <summary>
    /// Exist the specified name.
    /// </summary>
    /// <param name="name">Name.</param>
    public bool Exist(string name)
    {
        return PlayerPrefs.HasKey(name);
    }
}
