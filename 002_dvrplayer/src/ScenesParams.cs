/*
 * Holds static player and store-list settings that outlive scene loads. Each stays until set
 * again, starting at its type's default: false for bools, the zero value for enums.
 */
using UnityEngine;

public class ScenesParams
{
	/**
	 * player回复に使用するパラメータ get set
	 */
	public static bool IsPlayerBack { get; set;}

	public static LayerOutType KeepLayerOutType{ get; set;}

	/**
	 * StoreListV2数据类型
	 */
	public static StoreListDataType KeepStoreListDataType{ get; set;}

	/**
	 * StoreListV2数据排序类型
	 */
	public static StoreListSortType KeepStoreListSortType{ get; set;}

	/**
	 * 视频计划列表数据类型
	 */
	public static VideoPlanListDataType KeepVideoPlanListDataType{ get; set;}

	/*
	 * 是否跳转到播放界面
	 */
	public static bool KeepIsJumpToplayFlag{ get; set;}

	/**
	 * 设置当前是否是播放本地视频
	 */
	public static bool IsLocalVideo{ get; set;}

	/**
	 * 设置是否锁定游戏区域
	 */
	public static bool IsLockedAdapter{ get; set;}

	public static bool IsUseGyro{ get; set;}

	public static bool IsAndroidStartUnity{ get; set;}

}
