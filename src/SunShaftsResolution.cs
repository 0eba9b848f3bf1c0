/*
 * Serializable enum of three resolution levels with explicit values 0 through 2.
 */
using UnityEngine;

[System.Serializable]
public enum SunShaftsResolution {
    Low = 0x0,
    Normal = 0x1,
    High = 0x2,
}
