/*
 * Holds the player's options as public fields that are persisted in PlayerPrefs, one key per
 * field. Awake calls Load, which reads every key and falls back to a default when a key is
 * missing. Changes to the fields persist only when Save is called, and Save writes each field back
 * under the same key name.
 */
using UnityEngine;

/// <summary>
/// Game setting.
/// </summary>
public class GameSetting : Singleton<GameSetting>
{
    public int hint;
    public int sound;
    public int cardMode;
    public int timeMoves;
    public int leftHanded;
    public int scoring;
    public string backdrop;
    public string cardback;
    public int style;
    public int googleSigned;
    public int notify;

    private void Awake()
    {
        Load ();
    }

    /// <summary>
    /// Key names must match those in Load exactly, or a saved value will never be read back and its
    /// default will be used instead.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt("hint",hint);
        PlayerPrefs.SetInt("sound",sound);
        PlayerPrefs.SetInt("cardMode",cardMode);
        PlayerPrefs.SetInt("timeMoves",timeMoves);
        PlayerPrefs.SetInt("leftHanded",leftHanded);
        PlayerPrefs.SetInt("scoring",scoring);
        PlayerPrefs.SetString("backdrop",backdrop);
        PlayerPrefs.SetString("cardback",cardback);
        PlayerPrefs.SetInt("style",style);
        PlayerPrefs.SetInt("googleSigned", googleSigned);
		PlayerPrefs.SetInt("notify", notify);
    }

    /// <summary>
    /// Load this instance.
    /// </summary>
    public void Load()
    {
        bool resave = false;
        // Defaults apply only when the key is absent: hint, sound, cardMode, timeMoves, scoring
        // and notify default to 1; leftHanded, style and googleSigned default to 0.
        hint = PlayerPrefs.GetInt("hint", 1);
        sound = PlayerPrefs.GetInt("sound",1);
        cardMode = PlayerPrefs.GetInt("cardMode",1);
        timeMoves = PlayerPrefs.GetInt("timeMoves",1);
        leftHanded = PlayerPrefs.GetInt("leftHanded",0);
        scoring = PlayerPrefs.GetInt("scoring",1);
        backdrop = PlayerPrefs.GetString("backdrop","BG01");
        cardback = PlayerPrefs.GetString("cardback","Card-Back-BG-01");
        style = PlayerPrefs.GetInt("style",0);
        googleSigned = PlayerPrefs.GetInt("googleSigned", 0);
		notify = PlayerPrefs.GetInt("notify", 1);
        if (resave)
            Save();
    }
}
