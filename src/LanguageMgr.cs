/*
 * Picks the display language and looks up localized strings by id. Awake derives the language from
 * the system setting, and a saved "Language" preference overrides it. ChangeLanguage applies a new
 * choice to every LabelLocal text and saves it. GetById reads the matching Language_data table.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LanguageMgr : MonoBehaviour
{
    public static LanguageMgr Instance;
    public enum LanguageType
    {
        cn,
        cnt,
        en,
    }
    [HideInInspector]
    public LanguageType type = LanguageType.en;
    void Awake()
    {
        Instance = this;
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            type = LanguageType.cn;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            type = LanguageType.cn;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            type = LanguageType.cnt;
        }
        else
        {
            type = LanguageType.en;
        }

        // The saved value overrides the system language only when it equals one of the enum names;
        // an empty or unknown value keeps the system choice.
        string lastLanguage = PlayerPrefs.GetString("Language", string.Empty);
        string[] languageNames = Enum.GetNames(typeof(LanguageType));
        for (int i = 0; i < languageNames.Length; i++)
        {
            if (lastLanguage.Equals(languageNames[i]))
            {
                type = (LanguageType)Enum.Parse(typeof(LanguageType), lastLanguage);
            }
        }
    }

    public void ChangeLanguage(LanguageType _type)
    {
        type = _type;
        UpdateLanguage();
        // The choice is saved only after the labels are refreshed.
        PlayerPrefs.SetString("Language", _type.ToString());
    }

    public void UpdateLanguage()
    {
        // Only LabelLocal objects that also have a Text component are updated, and
        // FindObjectsOfType finds active objects only.
        LabelLocal[] localize = FindObjectsOfType<LabelLocal>();
        for (int i = 0; i < localize.Length; i++)
        {
            Text textMesh = localize[i].GetComponent<Text>();
            if (textMesh != null)
            {
                int keyId = localize[i].languageId;
                string value = GetById(keyId);
                textMesh.text = value;
            }
        }
    }

    /// <summary>
    /// Traditional Chinese reads the ctn table, and any unmatched type falls back to the cn table.
    /// </summary>
    public string GetById(int id)
    {
        if (type == LanguageType.cn)
        {
            return Language_data.cn[id];
        }
        else if (type == LanguageType.en)
        {
            return Language_data.en[id];
        }
        else if (type == LanguageType.cnt)
        {
            return Language_data.ctn[id];
        }
        return Language_data.cn[id];
    }

    public LanguageType GetLanguageType()
    {
        return type;
    }
}
