using System;
using UnityEngine;

/// <summary>
/// Casts the gaze ray from the head camera every frame. It tells VRInputModule which object is gazed
/// at, raises OnBegin when the gaze reaches an object and OnFinish when it leaves, and hands the hit
/// to the head aim, whose fill then clicks.
/// </summary>
public class VRInputManager : MonoBehaviour
{
    public event Action OnBegin;
    public event Action OnFinish;

    /// <summary>
    /// The head aim object (HeadAimControler.ChangeHead sets it).
    /// </summary>
    public GameObject aimCircle;

    private GameObject headCamera;
    private GameObject lastHitObj;
    private Vector3 lastHitPoint;

    /// <summary>
    /// Gazes from another camera; a target of the old camera is left first.
    /// </summary>
    public void Reset(GameObject camera)
    {
        headCamera = camera;
        Leave();
    }

    void Update()
    {
        // The old rig's camera is gone until ChangeHead hands over the new one.
        if (headCamera == null)
        {
            return;
        }
        RaycastHit hit;
        GameObject hitObj = null;
        if (Physics.Raycast(new Ray(headCamera.transform.position, headCamera.transform.forward), out hit))
        {
            hitObj = hit.collider.gameObject;
        }
        aimCircle.GetComponent<HeadAimControler>().sharedHitInfo = hit;
        if (hitObj != lastHitObj)
        {
            Leave();
            if (hitObj != null)
            {
                lastHitObj = hitObj;
                lastHitPoint = hit.point;
                VRInputModule.SetTargetObject(hitObj, hit.point, true);
                if (OnBegin != null)
                {
                    OnBegin();
                }
            }
        }
    }

    private void Leave()
    {
        if (lastHitObj != null)
        {
            VRInputModule.SetTargetObject(lastHitObj, lastHitPoint, false);
            lastHitObj = null;
            if (OnFinish != null)
            {
                OnFinish();
            }
        }
    }
}
