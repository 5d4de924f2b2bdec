/*
 * Pages a remote list. ApplyInfo asks for the total count through _appSize, and Init is then given
 * the count and the page size. ApplayOnePage requests one page's slice through _applyData.
 * Subclasses wire the two delegates to AppStoreUnity calls; curPage is 1-based and bounded by
 * totalPages, while jumpPage and jumpStart seed the first page shown.
 */
using UnityEngine;

public class BaseIContorller
{
	public delegate void ApplySize();
	public delegate void ApplyData(int offset,int size);
	public ApplySize _appSize;
	public ApplyData _applyData;
	public AppStoreUnity _appStroeUnity;
	public int totalSize = -1;
	public int onePageCount = -1;
	public int curPage = -1;
	public int startPage = 0;
	public int totalPages = -1;
	public int typeid = -1;
	public int jumpPage = 1;
	public int jumpStart = 1;
	public FSMState _parent;
	public BaseIContorller(int typeid,FSMState parent){
		this.typeid = typeid;
		this._parent = parent;
	}

	public virtual void ApplyInfo(){
		Debug.Log ("ApplyInfo");
		if(_appStroeUnity == null)
		{
			//获取挂载AppStoreUnity的组件
			GameObject appObj = GameObject.Find("APP_TO_UNITY(Clone)");
			_appStroeUnity = appObj.GetComponent<AppStoreUnity>();
		}
		// A negative totalSize means Init has not run yet, so the count is requested instead of a
		// page.
		if(totalSize < 0)
		{
			if(_appSize != null)
			{
				_appSize ();
			}else
			{
				Debug.Log ("_appSize == null");
			}
		}else
		{
			ApplayOnePage ();
		}

	}

	public virtual void Init(int counts,int onePageCount){
		totalSize = counts;
		this.onePageCount = onePageCount;
		// Ceiling division: 25 items at 10 per page give 3 pages, and an onePageCount of zero
		// throws.
		totalPages = totalSize%this.onePageCount == 0? totalSize/this.onePageCount:totalSize/this.onePageCount+1;
		if(jumpPage > totalPages){
			jumpPage = 1;
		}
		if(jumpStart > totalPages){
			jumpStart = 1;
		}
		setCurPage (jumpPage);
		startPage = jumpStart;
	Debug.Log ("Init totalSize : "+totalSize);
		Debug.Log ("Init onePageCount : "+onePageCount);
	Debug.Log ("Init totalPages : "+totalPages);
		if(_parent is MainPageState){
			((MainPageState)_parent).PageShow (false);
		}
		ApplayOnePage ();
	}

	public virtual void ApplayOnePage(){
		int startID =(curPage-1)*onePageCount;
		// For page 3 of 25 items at 10 per page, startID is 20 and tmpsize is -5, so applycount
		// drops to the remaining 5.
		int tmpsize = totalSize-startID-onePageCount;
		int applycount = tmpsize>=0?onePageCount:totalSize-startID;
	Debug.Log ("callDataTypeResources --> typeid :"+typeid+" ,offset : "+ startID + ", applyCount : "+ applycount);
		// An empty list, an unset page or a missing delegate requests nothing; otherwise the shown
		// item list is cleared before the new slice is requested.
		if(applycount > 0 && curPage > 0 && _applyData != null)
		{
			FSMState state = ClientDaemon.Instance.stateMachine.getCurState();
			if(state is MainPageState){
				((MainPageState)state).ClearItemList();
			}
			_applyData (startID,applycount);
		}
	}

	public virtual bool setCurPage(int page){
		if(page>0 && page <= totalPages){
			curPage = page;
			return true;
		}else{
			Debug.Log ("setCurPage false page : "+ page);
			return false;
		}
	}

	public virtual void FrontPage(){
		int tmepage = curPage+1;
		ChoosePage(tmepage);
	}

	public virtual void NextPage(){
		int tmepage = curPage-1;
		ChoosePage(tmepage);
	}

	public virtual void ChoosePage(int page){
		if(setCurPage(page)){
			ApplayOnePage();
		}
	}


}
