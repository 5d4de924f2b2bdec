/*
 * A maskable UI graphic that clears its mesh, so it draws nothing while keeping its rect as a
 * Graphic.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UnityEngine.UI
{
    public class NormalMask : MaskableGraphic
    {
        protected NormalMask()
        {
            useLegacyMeshGeneration = false;
        }
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
            return;
        }
    }
}
