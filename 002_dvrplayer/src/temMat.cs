/*
 * Holds the home and video skybox materials for the left and right cameras, which VideoPlayPage
 * swaps.
 */
using UnityEngine;
using Multiverse.AppStore;

using TORBENIX.Entry;
public class temMat : MonoBehaviour
{
    
    public Material familySkyLeft;
    public Material familySkyRight;
    public Material videoSkyLeft;
    public Material videoSkyRight;




}
