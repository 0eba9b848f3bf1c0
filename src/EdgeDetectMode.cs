/*
 * Serializable enum with two values, Thin and Thick, numbered 0 and 1.
 */
using UnityEngine;

[System.Serializable]
public enum EdgeDetectMode {
    Thin,
    Thick,
}
