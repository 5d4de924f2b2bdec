/*
 * Adds a settable reference to another controller on top of the base paging, and wires no
 * delegates of its own.
 */
using UnityEngine;

public class DownController : BaseIContorller
{
	private BaseIContorller _curCtr;
	public BaseIContorller CurCtr{
		get{
			return _curCtr;
		}
	}
	public void SetCtr(BaseIContorller curCtr){
		_curCtr = curCtr;
	}
	public DownController (int typeid,FSMState parent) : base(typeid,parent)
	{

	}
}
