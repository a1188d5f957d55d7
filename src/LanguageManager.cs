using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Translates keys into the selected language from Resources/Translations (key, English, Polish
/// separated by tabs); LanguageRefresh tells the texts to translate themselves again.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    public static LanguageManager Instance;

    public System.Action LanguageRefresh = delegate { };

    private readonly Dictionary<string, string> _translates = new Dictionary<string, string>();

    void Awake()
    {
        Instance = this;
        InitializeTranslates();
    }

    public void InitializeTranslates()
    {
        _translates.Clear();
        int column = LocalSettings.Instance.SelectedLanguage == LocalSettings.Languages.English ? 1 : 2;
        foreach (string line in Resources.Load<TextAsset>("Translations").text.Split('\n'))
        {
            string[] cells = line.TrimEnd('\r').Split('\t');
            if (cells.Length > column)
            {
                _translates[cells[0]] = cells[column];
            }
        }
    }

    /// <summary>
    /// A key without a translation is returned as it is.
    /// </summary>
    public string GetTranslate(string key)
    {
        return key != null && _translates.TryGetValue(key, out string text) ? text : key;
    }
}
