/*
 * Serializable enum with two blend values, Screen as 0 and Add as 1.
 */
using UnityEngine;

[System.Serializable]
public enum ShaftsScreenBlendMode {
    Screen = 0x0,
    Add = 0x1,
}
