/*
 * Shows a page item's picture and name on a UI object that has children "Pic" and "MovieName". The
 * picture is loaded from a local file path when no sprite is cached. ShowObjUI binds the object,
 * sets the name text and applies any cached sprite. ShowImage reuses the cache or starts getImage,
 * which applies the new sprite to the object bound at completion.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class PageItem : BaseURLData{
    public int resourceId;
    private GameObject _obj;
    private string FileHead = "file://";
    public PageItem(int index):base(index)
    {

    }
    public void ShowObjUI(GameObject obj)
    {
        // A null object returns early and leaves any earlier binding in place.
        if(obj==null)
        {
            Debug.Log("SetObj = nll");
            return;
        }
        _obj = obj;
        // obj needs direct children named exactly "Pic" and "MovieName".
        GameObject pic = obj.transform.Find("Pic").gameObject;
        GameObject name = obj.transform.Find("MovieName").gameObject;
        if (_sprite != null)
        {
            pic.GetComponent<Image>().sprite = _sprite;
        }
        // The name is set even when no sprite has loaded yet.
        name.GetComponent<Text>().text = _name;

    }
    public void ShowImage(string imagePath)
    {
		// With a cached sprite but nothing bound, the image is loaded again.
		if (_obj != null&&_sprite!=null)
        {
           _obj.transform.Find("Pic").GetComponent<Image>().sprite = _sprite;
        }
        else
        {
            SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(getImage(imagePath));
        }
    }
    IEnumerator getImage(string path)
    {
        WWW wwwTexture = new WWW(FileHead + path);
        yield return wwwTexture;
        if (wwwTexture != null && wwwTexture.isDone && wwwTexture.error == null)
        {
            Texture2D texture = wwwTexture.texture;
            _sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            // _obj is read at completion, so binding after ShowImage still shows the picture.
            if (_obj != null)
            {
                GameObject pic = _obj.transform.Find("Pic").gameObject;
                pic.GetComponent<Image>().sprite = _sprite;
            }
			
        }
        else
        {
            Debug.Log("getImage false ==== " + path); 
        }
        // Disposed whether the load succeeded or not.
        wwwTexture.Dispose();
        yield return new WaitForSeconds(0.1f);
    }

}
