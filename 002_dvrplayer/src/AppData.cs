/*
 * Item data for an app list entry, adding app details, state, type, download count and size.
 */
using UnityEngine;

public class AppData : BaseURLData
{
    //app信息
    public string _datail;

    public float _level;

    public AppStateTypes _type;

	public AppTypes _appType;

    public string _downNum;

    public string _appSize;

    public AppData(int index) : base(index)
    {
		
    }
}
