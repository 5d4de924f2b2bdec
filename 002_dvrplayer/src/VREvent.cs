/*
 * Plain holder for a single GameObject reference.
 */
using UnityEngine;

public class VREvent {

    public GameObject obj;
}
