using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key, read once from Resources/localization: one "key=text" a line.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> texts;

    /// <summary>
    /// A key with no text gives the key itself.
    /// </summary>
    public static string GetText(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("localization").text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
