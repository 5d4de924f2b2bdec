/*
 * Keeps store list pages in static dictionaries keyed by page number, shared by every instance,
 * plus per-page textures. For video and app lists it keeps a sliding window of at most
 * CachePageSize pages starting at cacheIndex; once the window is full, each new page evicts the
 * page at the far end and shifts the window. ResetState empties everything and returns the window
 * to page 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListCacheManager : MonoBehaviour
    {

    //缓存当前页数， 一页存的数据个数
    private int CachePageSize = 3;
    /// <summary>
    /// Number of pages counted in the window; grows to CachePageSize, then stays there while pages
    /// are swapped.
    /// </summary>
    private int CachePageNow;
    private int ITEM_COUNT_MAX;
    /// <summary>
    /// Lowest page number in the window; HitTheCache and ClearData measure from it.
    /// </summary>
    private int cacheIndex;

    //记录页数， 和总数 用来映射orderUI上的页数
    public int index;
    public int total;

    //视频信息的缓存
    public static Dictionary<int, List<VideoData>> videoDataCache = new Dictionary<int, List<VideoData>>();

    public static Dictionary<int, List<DownloadInfo>> downLoadInfoCache = new Dictionary<int, List<DownloadInfo>>();

    //app信息的缓存
    public static Dictionary<int, List<AppInfo>> appInfoCache = new Dictionary<int, List<AppInfo>>();

    //本地信息的缓存
    public static Dictionary<int, List<LocalVideo>> localInfoCache = new Dictionary<int, List<LocalVideo>>();

    // 缓存图片  
    private List<Texture2D> listCacheImage = new List<Texture2D>();
    public static Dictionary<int, List<Texture2D>> buffCacheImage = new Dictionary<int, List<Texture2D>>();

	// 检查一个给定的页是不是已经被缓存了
	public bool HitTheCache(int requestPage)
	{
        // True for pages cacheIndex through cacheIndex + CachePageNow - 1; with cacheIndex 2 and
        // three pages, pages 2, 3 and 4 hit and 5 misses.
        if (requestPage - cacheIndex < CachePageNow && requestPage - cacheIndex >= 0)
        {
            return true;
        }
        return false;
    }

    //通过字典判断是否缓存
    public bool HitLocalVideoTheCacheByDic(int requestPage)
    {
        List<LocalVideo> localListInfo;
        return localInfoCache.TryGetValue(requestPage, out localListInfo);
    }

    public LocalVideo GetLocalVideoByIndexOffset(int page, int offset)
    {
        List<LocalVideo> localListInfo;
        if(localInfoCache.TryGetValue(page, out localListInfo))
        {
            return localListInfo[offset];
        }
        return null;
    }

    public void UpdateVideoList(int index,List<VideoData> listData, StoreListDataType DataType)
    {
		this.index = index;
		// Dictionary.Add throws ArgumentException if this page is already cached.
		videoDataCache.Add(index, listData);

        if (CachePageNow < CachePageSize)
        {
            CachePageNow++;
        }
        else
        {
            // The new page is added before eviction, so the window briefly holds one page more
            // than CachePageSize.
            ClearData(index, DataType);
        }
    }

    public void UpdateAppList(int index, List<AppInfo> listData, StoreListDataType DataType)
    {
        appInfoCache.Add(index, listData);
        if (CachePageNow < CachePageSize)
        {
            CachePageNow++;
        }
        else
        {
            ClearData(index, DataType);
        }
    }

    public void UpdateDownloadList(int index, List<DownloadInfo> listData, StoreListDataType DataType)
    {
        TorbenixLog.LogError(index + ":" + listData.ToArray());
        downLoadInfoCache.Add(index, listData);
        // Download and local lists only count pages and never evict, so their pages stay until
        // ResetState.
        CachePageNow++;
    }

    public void UpdateLocalList (int index, List<LocalVideo> localData, StoreListDataType DataType)
    {
        localInfoCache.Add(index, localData);
        CachePageNow++;
    }

    public void UpdateBuffImage(int index, List<Texture2D> buffImage)
    {
        buffCacheImage.Add(index, buffImage);
    }

    private void ClearData(int index, StoreListDataType DataType)
    {
        // Paging backwards evicts the top page and moves the window down; otherwise the bottom
        // page goes and it moves up. With size 3 and pages 0 to 2 cached, adding page 3 removes
        // page 0 and cacheIndex becomes 1.
        if (index < cacheIndex)
        {
            RemoveData(cacheIndex + CachePageSize - 1, DataType);
            cacheIndex--;
        }
        else
        {
            RemoveData(cacheIndex, DataType);
            cacheIndex++;
        }
    }

    private void RemoveData(int index, StoreListDataType DataTyep)
    {
        // Only the two video types and the app type have list data removed; other types reach only
        // the texture release below.
        switch (DataTyep)
        {
            case StoreListDataType.STORE_PANOVIDEO:
            case StoreListDataType.STORE_3DVIDEO:
                videoDataCache.Remove(index);
            break;
            case StoreListDataType.STORE_APP:
                appInfoCache.Remove(index);
            break;
        }
        // Textures are destroyed explicitly because removing them from the dictionary does not
        // free them; a page with no images stored has nothing to free.
        if (buffCacheImage.ContainsKey(index))
        {
            for (int i = 0; i < buffCacheImage[index].Count; i++)
            {
                DestroyImmediate(buffCacheImage[index][i]);
            }
            buffCacheImage.Remove(index);
        }
    }

    public void ResetState()
    {
        videoDataCache.Clear();
        appInfoCache.Clear();
        downLoadInfoCache.Clear();
        localInfoCache.Clear();

        if (CachePageNow != 0)
        {
            // Walks the window from cacheIndex, destroying each page's textures; listCacheImage is
            // only the out target here, so its previous contents are replaced.
            while (CachePageNow > 0)
            {
                TorbenixLog.LogError("release textrue index: " + cacheIndex + ", " + CachePageNow + " total pages! pat");
                if (buffCacheImage.TryGetValue(cacheIndex, out listCacheImage))
                {
                    for (int i = 0; i < listCacheImage.Count; i++)
                    {
                        DestroyImmediate(listCacheImage[i]);
                    }
                    buffCacheImage.Remove(cacheIndex);
                }
                else
                {
                    TorbenixLog.LogError("no such key in dic " + cacheIndex);
                }
                cacheIndex++;
                CachePageNow--;
            }
        }
        
        // Texture pages outside the walked window are dropped from the dictionary here without
        // being destroyed.
        buffCacheImage.Clear();
        cacheIndex = 0;

        // Asks Unity to free assets no longer referenced now that lists and textures are released.
        Resources.UnloadUnusedAssets();
    }

    public ListCacheManager(int cachePageSize, int item_count)
    {
        CachePageSize = cachePageSize;
        ITEM_COUNT_MAX = item_count;
    }
}
