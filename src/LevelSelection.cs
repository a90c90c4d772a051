using UnityEngine;

/// <summary>
/// Main menu level buttons: saves the chosen level, 1-20, under "CurrentLevel" for ChkPoints,
/// GameAntra and LookAt, then opens the Loading scene.
/// </summary>
public class LevelSelection : MonoBehaviour
{
    public void Fun_Level(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Application.LoadLevel("Loading");
    }
}
