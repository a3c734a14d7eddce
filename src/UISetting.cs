/*
 * Settings panel for sound, music and language. Each toggle flips its flag, swaps the button
 * sprite and mutes or unmutes through MusicController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class UISetting : UI
{
    public Sprite[] btns;
    public Image sound;
    public Image music;
    public Image language;
    public Text languageText;
    public Dropdown languageDropdown;

    private bool soundSwitch = true;
    private bool musicSwitch = true;

    public override void Open()
    {

        int languageIndex = (int)LanguageMgr.Instance.type;
        // Dropdown entries must follow the LanguageType enum order, because the index is used in
        // both directions.
        languageDropdown.value = languageIndex;

    }
    public void BtnSound()
    {
        soundSwitch = !soundSwitch;
        // true converts to 1 and false to 0, so btns[1] is shown while sound is on.
        sound.sprite = btns[Convert.ToInt32(soundSwitch)];
        MusicController.Instance.MuteEffect(!soundSwitch);
    }
    public void BtnMusic()
    {
        musicSwitch = !musicSwitch;
        music.sprite = btns[Convert.ToInt32(musicSwitch)];
        MusicController.Instance.MuteBG(!musicSwitch);
    }
    public void BtnLanguage()
    {
        LanguageMgr.LanguageType type = (LanguageMgr.LanguageType)languageDropdown.value;
        LanguageMgr.Instance.ChangeLanguage(type);

        // Main HUD texts built from language entries are refreshed after the switch.
        UIRoot.instance.uiMain.UpdateManagerUI();
        UIRoot.instance.uiMain.UpdateSec();
    }
}
