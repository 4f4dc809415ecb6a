/*
 * Base of the objects that show a panel when the mouse is over them. With notInOverlay set, the
 * panel shows where it is instead of being moved up to the Canvas. Each object overrides the
 * mouse handlers it needs.
 */
using UnityEngine;

public class ObjectInOverlay : MonoBehaviour
{
	public bool notInOverlay = false;

	public void Start()
	{
	}

	public void Update()
	{
	}

	public virtual void OnMouseOver()
	{
	}

	public virtual void OnMouseExit()
	{
	}

	public virtual void OnMouseUp()
	{
	}

	public virtual void OnRightClick()
	{
	}
}
