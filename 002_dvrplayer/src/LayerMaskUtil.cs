using UnityEngine;

public class LayerMaskUtil
{
    public static string LAYER_SHOW = "show";
    public static string LAYER_LOST = "lost";



	/// <summary>
	/// 改变了所有层的状态.
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="layer">Layer index.</param>
	public static void ChangeLayerAllObject(GameObject parent,int layer)
	{
		// A null parent is ignored.
		if(parent == null)
		{
			return;
		}

		// The result includes parent itself. Inactive children are not returned, so they keep
		// their old layer.
		Transform[] allT = parent.transform.GetComponentsInChildren<Transform>();


		for (int i = 0; i < allT.Length; i++) {
			ChangeLayerObjectSelf (allT [i].gameObject, layer);
		}
	}


	private static void ChangeLayerObjectSelf (GameObject self, int layer)
	{
		// layer must be a layer index in 0–31, such as LayerMask.NameToLayer(LAYER_SHOW),
		// not a bit mask built with 1 << index.
		self.layer = layer;
	}

}
