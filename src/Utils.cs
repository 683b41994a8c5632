using UnityEngine;

[System.Serializable]
public class Utils
{
    /// <summary>
    /// The name of the scene loaded now.
    /// </summary>
    public static string GetCurrentScene()
    {
        return Application.loadedLevelName;
    }
}
