/*
 * Global tap flag, set by gaze or click and cleared by VRInputModule.
 */
using UnityEngine;

public static class InputManager {

    public static bool Tap { get; set; }
}
