/*
 * Holds a kind record's numbers and shows its sprite on a UI Image. The sprite is loaded from a
 * local file path when none is cached. ShowObjUI binds the target object and applies any cached
 * sprite. ShowImage either reuses the cached sprite or starts getImage, which builds the sprite
 * and applies it to whatever object is bound when loading ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class KindData : BaseURLData{

    public int _marks;
    public int _size;
    public int _jumpType;
    public int _jumpMarks;
    public int type;
    public GameObject _Obj;
    /// <summary>
    /// Prefixed to the path so WWW reads it as a local file URL.
    /// </summary>
    private string FileHead = "file://";
    public KindData(int index):base(index)
    {

    }
    public void ShowObjUI(GameObject obj)
    {
        _Obj = null;
        _Obj = obj;
        if (_sprite != null && _Obj!=null)
        {
            _Obj.transform.GetComponent<Image>().sprite = _sprite;
        }
    }

    public void ShowImage(string imagePath)
    {     
            // Both must be set to reuse the cache; a cached sprite with no bound object still
            // triggers a fresh load.
            if (_Obj != null && _sprite!=null)
            {
                _Obj.transform.GetComponent<Image>().sprite = _sprite;
            }
            else
            {
                // The coroutine is hosted by the ClientDaemon singleton instance.
                SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(getImage(imagePath));
            }     
    }
    IEnumerator getImage(string path)
    {
        WWW wwwTexture = new WWW(FileHead + path);
        yield return wwwTexture;
		if (wwwTexture != null&&wwwTexture.isDone&&wwwTexture.error==null)
        {
            // Uses the whole texture with a centred pivot; each read of texture makes a new one.
            Texture2D texture = wwwTexture.texture;
            _sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            // _Obj is read when loading finishes, so an object bound meanwhile still gets the
            // sprite.
            if (_Obj != null)
            {
                _Obj.transform.GetComponent<Image>().sprite = _sprite;
            }
        }
        else
        {
            Debug.Log("getImage false ==== "+path);
        }
        // Disposed on success and failure alike.
        wwwTexture.Dispose();
        yield return new WaitForSeconds(0.1f);
    }
}
