using UnityEngine;

/// <summary>
/// Backdrop of one eye camera for 360 video: a child object named "Backdrop", sized by
/// BackdropScale.StereoScreenScale.
/// </summary>
public class Backdrop : MonoBehaviour
{
    public enum LayeroutType
    {
        Left,
        Right
    }

    public LayeroutType type;

    void Awake()
    {
        GameObject backdrop = new GameObject("Backdrop");
        backdrop.transform.SetParent(transform);
        backdrop.transform.localScale = Vector3.one * BackdropScale.StereoScreenScale;
    }
}

/// <summary>
/// The stereo screen scale of the current rig, set by its setting script.
/// </summary>
public static class BackdropScale
{
    public static float StereoScreenScale { get; set; }
}
