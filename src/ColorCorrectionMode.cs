/*
 * Serializable enum with two values, Simple and Advanced, numbered 0 and 1.
 */
using UnityEngine;

[System.Serializable]
public enum ColorCorrectionMode {
    Simple,
    Advanced,
}
