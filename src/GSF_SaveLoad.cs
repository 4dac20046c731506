using UnityEngine;

public static class GSF_SaveLoad
{
    // Fills SaveData.Instance from what the game saved; nothing saved keeps the new game's values.
    public static void LoadProgress()
    {
        SaveData.Instance.Level = PlayerPrefs.GetInt("Level", SaveData.Instance.Level);
    }
}
