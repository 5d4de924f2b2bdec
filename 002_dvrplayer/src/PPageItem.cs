/*
 * Page record that adds only a page number.
 */
using UnityEngine;

public class PPageItem : BasePageData 
{
	public int _pageNum;
    public PPageItem(int index):base(index)
    {
				
    }
}
