/*
 * Three serializable enums with explicit values: DofResolution 2 to 4, DofBlurriness powers of
 * two, Dof34QualitySetting 1 and 2.
 */
using UnityEngine;

[System.Serializable]
public enum DofResolution {
    High = 0x2,
    Medium = 0x3,
    Low = 0x4,
}

[System.Serializable]
public enum DofBlurriness {
    Low = 0x1,
    High = 0x2,
    VeryHigh = 0x4,
}

[System.Serializable]
public enum Dof34QualitySetting {
    OnlyBackground = 0x1,
    BackgroundAndForeground = 0x2,
}
