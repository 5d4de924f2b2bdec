/*
 * Looks up sprites by the name of a child inside one prefab loaded from Resources. The prefab is
 * loaded on first use and kept on the component.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 资源 prefan获取图片工具
/// </summary>
public class TpResManagers : MonoBehaviour
{
	[HideInInspector]
	public GameObject _resPrefabs = null;
	private static TpResManagers _instance = null;

	public static TpResManagers Instance{
		get{
			// Each access searches the scene again and creates the host object or the component
			// when either is missing.
			GameObject  host = GameObject.Find("TpResManagers");
			if(host == null){
				host = new GameObject("TpResManagers");
			}
			TpResManagers manager = host.GetComponent<TpResManagers>();
			if(manager == null){
				manager = host.AddComponent<TpResManagers>();
			}
			return manager;
		}
	}

	/// <summary>
	/// 通过预设名获取子物体,再返回预设
	/// </summary>
	public GameObject GetPrefabsByName(string name){
		if(_resPrefabs == null){
			_resPrefabs = Resources.Load<GameObject>("UI/TemoResourceManagers");
			_resPrefabs.SetActive(false);
		}
		return ToolCompents.FindChild(_resPrefabs,name);
	}
	
	/// <summary>
	/// 通过预设名获取子物体图片
	/// </summary>
	public Sprite GetSpriteByName(string name){
		
		return GetPrefabsByName(name).GetComponent<Image>().sprite;
	}
}
