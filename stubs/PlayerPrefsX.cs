// Stand-in for the PlayerPrefsX helper script: bools and bool arrays stored through PlayerPrefs.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name, bool defaultValue) => PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;

    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);

    // defaultSize copies of defaultValue while nothing is saved under key.
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        string saved = PlayerPrefs.GetString(key, null);
        return saved == null ? Enumerable.Repeat(defaultValue, defaultSize).ToArray() : saved.Select(c => c == '1').ToArray();
    }

    public static void SetBoolArray(string key, bool[] boolArray) => PlayerPrefs.SetString(key, string.Concat(boolArray.Select(b => b ? '1' : '0')));
}
