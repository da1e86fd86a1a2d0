// Stand-in for the community helper PlayerPrefsX, written from the game's calls: it keeps bools,
// vectors and arrays of them in PlayerPrefs (bools as ints, the rest as text). Not its maker's code.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;
    public static bool GetBool(string name, bool defaultValue) => PlayerPrefs.HasKey(name) ? GetBool(name) : defaultValue;

    public static void SetVector2(string key, Vector2 vector) => SetFloats(key, vector.x, vector.y);
    public static Vector2 GetVector2(string key) => GetVector2(key, Vector2.zero);
    public static Vector2 GetVector2(string key, Vector2 defaultValue)
    {
        float[] f = GetFloats(PlayerPrefs.GetString(key), 2);
        return f == null ? defaultValue : new Vector2(f[0], f[1]);
    }

    public static void SetVector3(string key, Vector3 vector) => SetFloats(key, vector.x, vector.y, vector.z);
    public static Vector3 GetVector3(string key) => GetVector3(key, Vector3.zero);
    public static Vector3 GetVector3(string key, Vector3 defaultValue) => ToVector3(PlayerPrefs.GetString(key)) ?? defaultValue;

    public static void SetBoolArray(string key, bool[] values) => PlayerPrefs.SetString(key, string.Join(";", values.Select(v => v ? "1" : "0")));

    /// <summary>An array of the given length: the stored values where there are some, the default elsewhere.</summary>
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        string[] stored = Items(key);
        // With a key stored, this stub still returns exactly defaultSize entries, cutting or
        // padding with defaultValue (GetVector3Array does the same). The community PlayerPrefsX
        // instead returns the stored array at its own length and uses defaultSize only when the
        // key is missing.
        return Enumerable.Range(0, defaultSize).Select(i => i < stored.Length ? stored[i] == "1" : defaultValue).ToArray();
    }

    public static void SetVector3Array(string key, Vector3[] values)
        => PlayerPrefs.SetString(key, string.Join(";", values.Select(v => Join(v.x, v.y, v.z))));

    public static Vector3[] GetVector3Array(string key, Vector3 defaultValue, int defaultSize)
    {
        string[] stored = Items(key);
        return Enumerable.Range(0, defaultSize).Select(i => i < stored.Length ? ToVector3(stored[i]) ?? defaultValue : defaultValue).ToArray();
    }

    static string[] Items(string key) => PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split(';') : new string[0];

    static Vector3? ToVector3(string text)
    {
        float[] f = GetFloats(text, 3);
        return f == null ? (Vector3?)null : new Vector3(f[0], f[1], f[2]);
    }

    static string Join(params float[] values) => string.Join(" ", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));

    static void SetFloats(string key, params float[] values) => PlayerPrefs.SetString(key, Join(values));

    static float[] GetFloats(string text, int count)
    {
        string[] parts = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return parts.Length == count ? parts.Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray() : null;
    }
}
