/*
 * Two serializable enums: BloomScreenBlendMode with two values, HDRBloomMode with three.
 */
using UnityEngine;

[System.Serializable]
public enum BloomScreenBlendMode {
    Screen,
    Add,
}

[System.Serializable]
public enum HDRBloomMode {
    Auto,
    On,
    Off,
}
