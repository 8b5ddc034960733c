/*
 * Formats a stored text, found by key, with a number; Awake keeps the component as the shared
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;

// The game's texts by key; {0} takes the number given.
public class TextPreferences : MonoBehaviour
{
    public static TextPreferences instance;

    private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
    {
        { "unlock", "Win level {0} to unlock this one" },
    };

    void Awake()
    {
        instance = this;
    }

    public string GetText(string key, int number)
    {
        // An unknown key throws KeyNotFoundException; "unlock" with 1 gives "Win level 1 to unlock
        // this one".
        return string.Format(texts[key], number);
    }
}
