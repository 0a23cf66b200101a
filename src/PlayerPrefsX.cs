/*
 * Stores booleans in PlayerPrefs as the integers 1 and 0 and reads them back.
 */
using UnityEngine;

public class PlayerPrefsX : MonoBehaviour {

    public static void SetBool(string name, bool booleanValue)
    {
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }

    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        // An absent key yields defaultValue rather than false.
        if (PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }

        return defaultValue;
    }


}
