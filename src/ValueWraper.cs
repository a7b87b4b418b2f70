/*
 * Reads and writes one PlayerPrefs int per key and falls back to defaultValue when the key is
 * absent. A bool is stored as 1 or 0; any other T is cast through object and stored as an int.
 */
using System;
using UnityEngine;

/// <summary>
/// A value kept in PlayerPrefs under its key (int, or bool as 0/1). Setting it raises OnChanged.
/// </summary>
public class ValueWraper<T>
{
    private readonly string key;
    private readonly T defaultValue;

    public event Action<T> OnChanged = delegate { };

    public ValueWraper(string key, T defaultValue)
    {
        this.key = key;
        this.defaultValue = defaultValue;
    }

    public T Value
    {
        get
        {
            if (typeof(T) == typeof(bool))
            {
                return (T)(object)(PlayerPrefs.GetInt(key, (bool)(object)defaultValue ? 1 : 0) == 1);
            }
            return (T)(object)PlayerPrefs.GetInt(key, (int)(object)defaultValue);
        }
        set
        {
            if (typeof(T) == typeof(bool))
            {
                PlayerPrefs.SetInt(key, (bool)(object)value ? 1 : 0);
            }
            else
            {
                PlayerPrefs.SetInt(key, (int)(object)value);
            }
            // OnChanged fires on every set, even when the value is unchanged, and carries the
            // value just written.
            OnChanged(value);
        }
    }
}
