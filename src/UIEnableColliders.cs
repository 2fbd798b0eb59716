/*
 * Re-enables every Collider2D on this object and its active children. With unPushButton set, it
 * also snaps their UIButtons back to the Normal state at once.
 */
using UnityEngine;

public class UIEnableColliders : MonoBehaviour
{
	public bool unPushButton  = false;

	public void enable()
	{
		foreach(Collider2D col in gameObject.GetComponentsInChildren<Collider2D>())
		{
			col.enabled = true;
		}
		
		if(unPushButton)
		{
			foreach(UIButton bt in gameObject.GetComponentsInChildren<UIButton>())
			{
				bt.SetState(UIButtonColor.State.Normal, true);
			}
		}
	}
}
