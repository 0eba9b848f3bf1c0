/*
 * Serializable enum whose third value, 0x3, equals Background combined with Foreground (0x1 |
 * 0x2).
 */
using UnityEngine;

[System.Serializable]
public enum BokehDestination {
    Background = 0x1,
    Foreground = 0x2,
    BackgroundAndForeground = 0x3,
}
