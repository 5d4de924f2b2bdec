/*
 * Spins this object about its local forward axis at 50 degrees per second while loading is on.
 * StartLoading and StopLoading switch the flag and move the object between the show and lost
 * layers.
 */
using UnityEngine;

public class AlwaysCircling : MonoBehaviour {

	private Transform circle;
	private bool startMaru = false;

	void Start ()
	{
		circle = transform;
	}
	
	void Update ()
	{
		if (circle == null) {
			return;
		}

		if (startMaru) {
			circle.Rotate (Vector3.forward * Time.deltaTime * 50f, Space.Self);
		}

		// 假数据操作
		if (Input.GetKeyDown (KeyCode.K)) {
			StartLoading ();
		}
		if (Input.GetKeyDown (KeyCode.L)) {
			StopLoading ();
		}
	}

	// 开始读入
	public void StartLoading ()
	{
		if (circle != null) {
			circle.gameObject.layer = LayerMask.NameToLayer (LayerMaskUtil.LAYER_SHOW);
		}
		startMaru = true;
	}

	// 结束读入
	public void StopLoading ()
	{
		if (circle != null) {
			circle.gameObject.layer = LayerMask.NameToLayer (LayerMaskUtil.LAYER_LOST);
		}
		startMaru = false;
	}
}
