/*
 * Keeps the registry of every entry in the nested list and turns entry requests into group slides.
 * Awake takes the right, forward corner of the manager's own mesh as the list's top anchor and
 * hides that mesh. CreateBaseList spawns the root entries. MoveListItems shifts the entries after
 * a target on its level, then the entries after each ancestor up the parent chain, so opening or
 * closing a sublist pushes everything below it. PullListItemToTop slides whole levels so that a
 * chosen entry sits right under its anchor.
 */
using UnityEngine;
using System.Collections;

public class ExpandingListManager : MonoBehaviour
{
	private const int baseCategoryValue = 10;

	public GameObject BaseListObjectPrefab;

	/// <summary>
	/// Every live entry at all levels, added in Initialize and removed before a child is destroyed;
	/// every group move scans it.
	/// </summary>
	private ArrayList allExpandingListItems;
	private ExpandingListItem[] baseListItems;

	private Vector3 topPosition;

	#region Properties
	/// <summary>
	/// True when no registered entry is mid-animation, including when none exist.
	/// </summary>
	public bool isReadyToExpand
	{
		get
		{
			bool ready = true;
			for (int i = 0; i < allExpandingListItems.Count; i++)
			{
				ExpandingListItem listItem = (ExpandingListItem)allExpandingListItems[i];
				if (listItem.state != ExpandingListItemState.Idle)
				{
					ready = false;
					break;
				}
			}
			return ready;
		}
	}
	#endregion

	#region MonoBehaviour Methods
	private void Awake()
	{
		allExpandingListItems = new ArrayList();
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		Bounds bounds = meshRenderer.bounds;
		// The corner on the right and +z side of the mesh; root entries hang from here.
		topPosition = transform.position;
		topPosition += Vector3.right * bounds.size.x * 0.5f;
		topPosition += Vector3.forward * bounds.size.z * 0.5f;
		meshRenderer.enabled = false;
	}
	#endregion

	#region Public Methods
	public void AddListItem(ExpandingListItem listItem)
	{
		allExpandingListItems.Add(listItem);
		listItem.transform.parent = transform;
	}

	/// <summary>
	/// Roots start stacked past the top edge and slide back by their total depth. With 4 roots of
	/// depth 1, root 0 starts at top + 3.5 and ends at top - 0.5, flush under the edge. Requires
	/// count of at least 1.
	/// </summary>
	public void CreateBaseList(int count)
	{
		baseListItems = new ExpandingListItem[count];
		for (int i = 0; i < count; i++)
		{
			GameObject baseListItemObject = Instantiate(BaseListObjectPrefab);
			baseListItems[i] = baseListItemObject.GetComponent<ExpandingListItem>();
			baseListItems[i].Initialize(i, count - i - 1, null, this, topPosition);
		}
		float distance = baseListItems[0].size.z * count;
		MoveListItems(-distance, baseListItems[0], true);
	}

	public ExpandingListItem GetExpandedListItem()
	{
		ExpandingListItem parentListItem = null;
		for (int i = 0; i < allExpandingListItems.Count; i++)
		{
			ExpandingListItem listItem = (ExpandingListItem)allExpandingListItems[i];
			if (listItem.isExpanded)
			{
				parentListItem = listItem;
				break;
			}
		}
		return parentListItem;
	}

	/// <summary>
	/// Ancestors are passed with includeTargetListItem false, because they sit in Expanding or
	/// Collapsing and would refuse to move; only their later siblings shift.
	/// </summary>
	public void MoveListItems(float distance, ExpandingListItem targetListItem, bool includeTargetListItem)
	{
		for (int i = 0; i < allExpandingListItems.Count; i++)
		{
			ExpandingListItem listItem = (ExpandingListItem)allExpandingListItems[i];
			int targetOrderValue = targetListItem.orderValue + 1;
			if (includeTargetListItem) targetOrderValue = targetListItem.orderValue;
			listItem.MoveDistance(distance, targetListItem.listLevel, targetOrderValue);
		}
		if (targetListItem.parentListItem != null)
		{
			MoveListItems(distance, targetListItem.parentListItem, false);
		}
	}

	/// <summary>
	/// The destination is half the target's depth behind its anchor. That z difference is applied
	/// to each entry on the target's level and every shallower level, after the parent's children
	/// ordered before the target are hidden.
	/// </summary>
	public void PullListItemToTop(ExpandingListItem targetListItem)
	{
		Vector3 newPosition = topPosition;
		if (targetListItem.parentListItem != null)
		{
			newPosition = targetListItem.parentListItem.childAnchorPosition;
			targetListItem.parentListItem.SetHiddenItemsAbove(targetListItem);
		}
		newPosition += Vector3.back * targetListItem.size.z * 0.5f;
		float distance = newPosition.z - targetListItem.transform.position.z;
		for (int i = targetListItem.listLevel; i >= 0; i--)
		{
			SlideListItemsAtLevel(distance, i, targetListItem.parentListItem);
		}
	}

	/// <summary>
	/// Only unregisters the entry; the caller destroys the object.
	/// </summary>
	public void RemoveListItem(ExpandingListItem listItem)
	{
		allExpandingListItems.Remove(listItem);
	}

	/// <summary>
	/// CreateBaseList must have run first.
	/// </summary>
	public void ResetBaseList()
	{
		PullListItemToTop(baseListItems[0]);
	}
	#endregion

	#region Private Methods
	/// <summary>
	/// Skips the ignored entry and, on its level, the entries ordered before it.
	/// </summary>
	private void SlideListItemsAtLevel(float distance, int listLevel, ExpandingListItem ignoreListItem)
	{
		for (int i = 0; i < allExpandingListItems.Count; i++)
		{
			ExpandingListItem listItem = (ExpandingListItem)allExpandingListItems[i];
			if (listItem.listLevel != listLevel)
			{
				continue;
			}
			if (listItem == ignoreListItem)
			{
				continue;
			}
			if (ignoreListItem != null)
			{
				if (listItem.listLevel == ignoreListItem.listLevel)
				{
					if (listItem.orderValue < ignoreListItem.orderValue)
					{
						continue;
					}
				}
			}
			listItem.SlideDistance(distance);
		}
	}
	#endregion
}
