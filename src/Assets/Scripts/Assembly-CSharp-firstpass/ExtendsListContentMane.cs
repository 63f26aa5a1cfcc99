/*
 * Base for list content managers: subclasses override setContentList and itemUpdate, which do
 * nothing here.
 */
using UnityEngine;

public class ExtendsListContentMane : MonoBehaviour
{
	public MainGame mainC;

	public UIScroll uiScrollC;

	protected UIScrollContent[] contentList;

	public virtual void setContentList(UIScrollContent[] contentList)
	{
	}

	public virtual void itemUpdate(GameObject content, int listID, int num)
	{
	}
}
