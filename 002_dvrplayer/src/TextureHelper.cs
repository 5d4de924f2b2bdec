/*
 * Static helpers that put a sprite or texture on a GameObject. The sprite overloads set a
 * SpriteRenderer if one is present and otherwise do nothing. The Texture2D overload sets _MainTex
 * on the Renderer's material, and SetImageSprite requires an Image component.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class TextureHelper
{
	public TextureHelper(){

	}
	public static void SetTexture(GameObject go, Sprite sp){
		if(go.GetComponent<SpriteRenderer> () != null){
			SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer> ();
			spriteRenderer.sprite = sp;
		}
	}

	public static void SetTexture(string objName,Sprite sp){
		GameObject obj = GameObject.Find (objName);
		if (obj == null)
			return;
		if(obj.GetComponent<SpriteRenderer> () != null){
			SpriteRenderer spriteRenderer = obj.GetComponent<SpriteRenderer> ();
			spriteRenderer.sprite = sp;
		}
	}


	public static void SetTexture(GameObject go,Texture2D t2d){
		if(go.GetComponent<Renderer> () != null){
			// Reading Renderer.material gives this renderer its own material instance, so the
			// shared material is left unchanged.
			go.GetComponent<Renderer> ().material.SetTexture ("_MainTex", t2d);
		}
	}

	public static void SetImageSprite(GameObject go,Sprite sp){
		go.GetComponent<Image> ().sprite = sp;
	}
}
