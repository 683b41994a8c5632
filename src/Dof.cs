/// <summary>
/// Two serializable int enums of quality modes and resolution levels, with explicit numbers.
/// </summary>
[System.Serializable]
public enum DofQualitySetting : int {
    OnlyBackground = 1,
    BackgroundAndForeground = 2,
}
[System.Serializable]
public enum DofResolution : int {
    High = 2,
    Medium = 3,
    Low = 4,
}
