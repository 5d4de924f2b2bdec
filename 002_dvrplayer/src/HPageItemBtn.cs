/*
 * Pairs an image object and a text object so a home-page item shows or hides as one. The Text
 * component is fetched once in the constructor, so tx must carry one.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPageItemBtn {
    public int index;
    public GameObject imageObj;
    public GameObject textObj;
    public Text text;

    public HPageItemBtn(GameObject imgeObj,GameObject tx){
		imageObj = imgeObj;
		textObj = tx;
		text = textObj.GetComponent<Text>();
    }

	public void Hide(){
		imageObj.SetActive (false);
		textObj.SetActive (false);
	}

	public void Show(){
		imageObj.SetActive (true);
		textObj.SetActive (true);
	}

	public void SetVistable(bool isShow){
		imageObj.SetActive (isShow);
		textObj.SetActive (isShow);
	}
}
