/*
 * Lazily created singleton that carries the previous page and its page index between scenes.
 * InitLocalVideoPage stores both values, and Reset returns them to UPDATING and 0.
 */
using UnityEngine;

/*
 * 在Scene中传递的数据内容放这里
 */
public class ShareTransData
{
	private static ShareTransData _instance = null;
	public static ShareTransData Instance {
		get {
			if(_instance == null) {
				_instance = new ShareTransData ();
			}
			return _instance;
		}
	}

	/*
	 * 上一页面及页码
	 */ 
	public GameStateEnum lastPage;
	public int pageIndex;

	/*
	 * 插入数据
	 */ 
	public void InitLocalVideoPage (GameStateEnum gState,int pIndex)
	{
		lastPage = gState;
		pageIndex = pIndex;
	}

	/*
	 * 清除
	 */ 
	public void Reset ()
	{
		lastPage = GameStateEnum.UPDATING;
		pageIndex = 0;
	}

}
