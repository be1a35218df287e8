/*
 * Sets Chinese on the first launch and lets buttons switch the localization language, storing the
 * choice as an integer.
 */
using UnityEngine;
using I2.Loc;

public class LanguageManager : MonoBehaviour
{

    void Start()
    {
        // The default of 1 makes a missing key count as a first launch; storing 0 makes later
        // starts skip this branch.
        if (PlayerPrefs.GetInt("FirstIn", 1) != 0)
        {
            PlayerPrefs.SetInt("FirstIn", 0);
            LocalizationManager.CurrentLanguage = "Chinese";
            PlayerPrefs.Save();
        }
    }

    public void ChangeForEnglish()
    {
        // Stores 0 for English and 1 for Chinese; unlike Start, these handlers do not call
        // PlayerPrefs.Save themselves.
        PlayerPrefs.SetInt("Language", 0);
        LocalizationManager.CurrentLanguage = "English";
    }

    public void ChangeForChinese()
    {
        PlayerPrefs.SetInt("Language", 1);
        LocalizationManager.CurrentLanguage = "Chinese";
    }
}
