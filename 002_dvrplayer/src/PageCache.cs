/*
 * Adds a page cursor to BasePageCache so callers can store and read pages in sequence. The cursor
 * starts at 0, before the first valid page 1; AddNextPage, GetNextPage and GetBeforePage move it
 * only when the target page is valid and, for reads, already stored. Offset and the Apply counts
 * turn the cursor into item positions and request sizes for fetching pages.
 */
using System.Collections.Generic;
using UnityEngine;


public class PageCache : BasePageCache
{
    private int _curPageIndex;

    public PageCache()
    {

    }
    public PageCache(int pageItemCount, int totalItemsCount)
        : base(pageItemCount, totalItemsCount)
    {
        _curPageIndex = 0;
    }
    public PageCache(int pageItemCount, Dictionary<int, List<BasePageData>> totalpageDic)
        : base(pageItemCount, totalpageDic)
    {
        _curPageIndex = 0;
    }

    public int CurPageIndex
    {
        get
        {
            return _curPageIndex;
        }
    }


    /// <summary>
    /// 在数据缓存的时候，大量判断横向和纵向需要的的数据那些要请求 那些不要请求
    /// 请求的前后个数 根据 这一帧 和当前页面就可以计算出来，然后操作的时候要做防止越界判断
    /// 或者存储的时候都安排好，就不用再做判断了
    /// </summary>
    public bool AddNextPage(List<BasePageData> page)
    {
        // The first call stores page 1; the cursor advances only if AddPage accepted the page.
        int index = _curPageIndex + 1;
        if (!AddPage(index, page))
        {
            return false;
        }
        _curPageIndex++;
        return true;
    }

    public bool AddCurPage(List<BasePageData> page, bool isOverPage = false)
    {
        if (!AddPage(_curPageIndex, page, isOverPage))
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// 获取当前需要的页面
    /// </summary>
    public List<BasePageData> GetCurPage()
    {
        return GetPage(_curPageIndex);
    }


    /// <summary>
    /// 获取下一页的数据，同时添加了当前页数+1
    /// </summary>
    public List<BasePageData> GetNextPage()
    {
        int index = _curPageIndex + 1;

        // A missing or out-of-range page returns null and leaves the cursor where it was.
        List<BasePageData> pageData = GetPage(index);
        if (pageData == null)
        {
            return null;
        }
        _curPageIndex++;
        return pageData;
    }

    /// <summary>
    ///获得前一页，但是要做边界判断
    /// </summary>
    public List<BasePageData> GetBeforePage()
    {
        int index = _curPageIndex - 1;
        List<BasePageData> pageData = GetPage(index);
        if (pageData == null)
        {
            return null;
        }
        _curPageIndex--;
        return pageData;
    }


    /// <summary>
    /// 得到当前页面中需要的
    /// </summary>
    public BasePageData GetCurPageItemByIndex(int index)
    {
        return GetItem(_curPageIndex, index);
    }

    /// <summary>
    /// 设置当前页面
    /// </summary>
    public bool SetCurIndex(int index)
    {
        // Accepts only 1 to TotalPageCount, so the cursor cannot be set back to 0 here.
        if (CheckInextOver(index))
        {
            return false;
        }
        _curPageIndex = index;
        return true;
    }

    // <summary>
    // 上一页是否超出页数范围
    // </summary>
    public bool CheckFrontPageOver()
    {
        // On page 1 this checks page 0, which is out of range, so it reports true.
        int index = _curPageIndex - 1;
        return CheckInextOver(index);
    }

    /// <summary>
    /// 下一页是否查过最大页数
    /// </summary>
    public bool CheckNextPageOver()
    {
        int index = _curPageIndex + 1;
        return CheckInextOver(index);
    }

    /// <summary>
    /// 页数量偏移
    /// </summary>
    public int Offset
    {
        get
        {
            // Cursor times page size: page 2 at 10 per page gives 20.
            return (CurPageIndex * PageItemCount);
        }
    }

    /// <summary>
    /// 下次获取页面的时候 需要的数量 主要是需要对溢出进行判断
    /// </summary>
    public int ApplyFrontCount
    {
        get
        {
            int applyCount;
            // Trims the request for the previous page: 25 items, 10 per page, cursor on 5 gives 4
            // * 10 = 40 > 25, so 5 items; a total of 0 always asks for a full page.
            if (TotalItemsCount != 0 && (CurPageIndex - 1) * PageItemCount > TotalItemsCount)
            {
                applyCount = TotalItemsCount % PageItemCount;
            }
            else
            {
                applyCount = PageItemCount;
            }
            return applyCount;
        }
    }


    /// <summary>
    /// 下次获取页面的时候 需要的数量  对溢出进行判断
    /// </summary>
    public int ApplyNextCount
    {
        get
        {
            int applyCount;
            // Trims the request for a short last page: 25 items at 10 per page with the cursor on
            // 2 gives 3 * 10 = 30 > 25, so 25 % 10 = 5 items.
            if (TotalItemsCount != 0 && (CurPageIndex + 1) * PageItemCount > TotalItemsCount)
            {
                applyCount = TotalItemsCount % PageItemCount;
            }
            else
            {
                applyCount = PageItemCount;
            }

            return applyCount;
        }
    }
}
