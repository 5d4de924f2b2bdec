/*
 * Home-page item data that can set its DataInterType from two numeric flags and clears that type
 * along with the base data.
 */
using UnityEngine;

public class HomeItemData : ItemData {

	public HomeItemData(int itemid,GameObject imageobj,GameObject texobj,GameObject b_play,GameObject i_icon,GameObject i_kind,GameObject speed,GameObject uv,GameObject pic):base(itemid,imageobj,texobj,b_play,i_icon,i_kind,speed,uv,pic){

	}

	public HomeItemData(){

	}

	/// <summary>
	/// isTopic above 3 logs and keeps _type. isTopic 1 picks the project kinds and any other value
	/// picks the details kinds; rtType 1 picks video over game. So (1, 2) gives GameProject and (0,
	/// 1) gives VideoDetails.
	/// </summary>
	public void SetTypeToPicWithLocal(int isTopic,int rtType){

		if(isTopic > 3){
			Debug.Log("error SetTypeToPicWithLocal : isTopic :" + isTopic);
			return;
		}
		if(isTopic == 1){
			if(rtType == 1){
				_type = DataInterType.VideoProject;
			}else{
				_type = DataInterType.GameProject;
			}
		}else {
			if(rtType == 1){
				_type = DataInterType.VideoDetails;
			}else{
				_type = DataInterType.GameDetails;
			}
		}
		Debug.Log("SetTypeToPicWithLocal========= : " + isTopic + " , " + rtType + " , _type : " + _type);
	}

	public override void Clear ()
	{
		base.Clear ();
		_type = DataInterType.Null;
	}
}
