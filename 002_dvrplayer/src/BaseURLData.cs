/*
 * Page item that adds an icon URL, cache key, title and sprite.
 */
using UnityEngine;

public class BaseURLData : BasePageData
{
    //图片的url地址
    public string icon;

    //在缓存列表，存储的KEY
    public int _onlyID;

    //标题，一般就是icon的名称
    public string _name;

    public Sprite _sprite;

    //一些列表中Item显示的一些信息，我添加了一些拓展性，这里已经不需要详细解释了
    public BaseURLData(int index) : base(index)
    {

    }

    /// <summary>
    /// Clone copies only the index; no other field is carried over.
    /// </summary>
    public virtual BaseURLData Clone(int index)
    {
        BaseURLData temp = new BaseURLData(index);
        return temp;
    }
}
