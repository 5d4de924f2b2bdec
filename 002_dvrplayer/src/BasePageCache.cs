/*
 * Caches list data page by page, with pages numbered from 1 up to a total derived from item count
 * and page size. Each page is a list of items that carry their own index. AddPage and GetPage
 * reject out-of-range page numbers through CheckInextOver, and GetItem looks a page up and then
 * scans it for the item whose stored index matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for cached items; the index given at construction is what GetItem matches against.
/// </summary>
public class BasePageData
{

    protected int Index = -1;
    public BasePageData(int index)
    {
        Index = index;
    }

    public bool CheckIndex(int i)
    {
        return (Index == i) ? true : false;
    }
}

public class BasePageCache
{
    private int _totalPageCount;//总页数
    private int _totalItemsCount;//数据条数
    private int _PageItemCount;//每页的数据个数
    private Dictionary<int, List<BasePageData>> _totalPageDic;//存储所有页面的字典

    public BasePageCache()
    {
        _PageItemCount = 0;
        _totalPageCount = 0;
        _totalItemsCount = 0;
        _totalPageDic = new Dictionary<int, List<BasePageData>>();
    }

    public BasePageCache(int pageItemCount, int totalItemsCount)
    {
        _PageItemCount = pageItemCount;
        _totalItemsCount = totalItemsCount;
        //多添加一页进行计算
        _totalPageCount = _totalItemsCount % _PageItemCount == 0 ? _totalItemsCount / _PageItemCount : _totalItemsCount / _PageItemCount + 1;
        _totalPageDic = new Dictionary<int, List<BasePageData>>();
    }

    /// <summary>
    /// Takes an already filled dictionary: page count is the number of entries and item count the
    /// sum of their list lengths, so lists of 10, 10 and 4 give 3 pages and 24 items.
    /// </summary>
    public BasePageCache(int pageItemCount, Dictionary<int, List<BasePageData>> totalpageDic)
    {
        _PageItemCount = pageItemCount;
        foreach (KeyValuePair<int, List<BasePageData>> data in totalpageDic)
        {
            _totalItemsCount += data.Value.Count;
        }
        _totalPageCount = totalpageDic.Count;
        _totalPageDic = totalpageDic;
    }

    //总页数
    public int TotalPageCount
    {
        get
        {
            return _totalPageCount;
        }
    }
    //总数据条数
    public int TotalItemsCount
    {
        get
        {
            return _totalItemsCount;
        }
    }

    public int PageItemCount
    {
        get
        {
            return _PageItemCount;
        }
    }



    /// <summary>
    /// 添加了数量计算总页数
    /// API返回数据最大有有效数据的时候使用
    /// </summary>
    virtual public void Init(int pageItemCount, int totalCount)
    {
        // Recomputes the totals the same way as the constructor but leaves pages already stored
        // untouched.
        _PageItemCount = pageItemCount;
        _totalItemsCount = totalCount;
        _totalPageCount = _totalItemsCount % _PageItemCount == 0 ? _totalItemsCount / _PageItemCount : _totalItemsCount / _PageItemCount + 1;
    }

    /// <summary>
    /// 添加当前页的数据
    /// </summary>
    virtual public bool AddPage(int page, List<BasePageData> pageData, bool isOverPage = false)
    {
        //1---超出最大页数
        if (CheckInextOver(page))
            return false;
        //2---根据条件判断要添加的页是否存在覆盖已按存在项
        if (CheckPageHasIn(page))
        {
            // An existing page is replaced only when isOverPage is true; otherwise the call
            // returns false and keeps the old list.
            if (isOverPage)
            {
                _totalPageDic.Remove(page);
                _totalPageDic.Add(page, pageData);
                return true;
            }
            return false;
        }
        _totalPageDic.Add(page, pageData);
        return true;
    }

    /// <summary>
    /// 获取某一页
    /// 如果给与的页大于最大的页数，就返回null
    /// 如果给与的当前页为空的话，也返回NULL。
    /// </summary>
    virtual public List<BasePageData> GetPage(int page)
    {
        if (CheckInextOver(page))
        {
            return null;
        }
        List<BasePageData> value;
        if (!_totalPageDic.TryGetValue(page, out value))
        {
            Debug.Log("数据不存在 ！！！page : " + page);
            return null;
        }
        return value;
    }

    /// <summary>
    /// 获取页中某项内容
    /// </summary>
    public BasePageData GetItem(int page, int index)
    {
        List<BasePageData> pageData = GetPage(page);
        if (pageData == null)
        {
            return null;
        }
        BasePageData data = null;
        // Scans the whole page; if several items share the index the last one wins, and null means
        // no match.
        for (int i = 0; i < pageData.Count; i++)
        {
            BasePageData item = pageData[i];
            if (item.CheckIndex(index))
            {
                data = item;
            }
        }
        return data;
    }

    public bool CheckPageHasIn(int page)
    {
        List<BasePageData> pageData;
        if (_totalPageDic.TryGetValue(page, out pageData))
        {
            Debug.Log("数据页已经存在！！！");
            return true;
        }
        return false;
    }

    public bool CheckInextOver(int page)
    {
        // Valid pages run from 1 to TotalPageCount inclusive; before any count is set the total is
        // 0, so every page is out of range.
        if (page > _totalPageCount || page <= 0)
        {
            Debug.Log("page :" + page + "超过了最大页数 : " + _totalPageCount);
            return true;
        }
        return false;
    }

    public void Clear()
    {
        _totalPageDic.Clear();
        _totalPageDic = null;
    }
}
