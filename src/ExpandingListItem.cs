/*
 * Drives one entry of a nested list laid out along the z axis. Expanding spawns child entries from
 * the prefab, stacks them above this entry's back edge, and has the shared ExpandingListManager
 * slide them down by the visible sublist height, along with every later entry on each ancestor
 * level. Collapsing first collapses every child, waits until the manager reports all entries Idle,
 * then slides the same entries back up and destroys the children once they settle. Update polls
 * this state machine only while the component is enabled.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class describes how a single item in a deeply nested menu should behave.
/// </summary>
public class ExpandingListItem : MonoBehaviour
{
	/// <summary>
	/// Slide speed in world units per second; a 3-unit slide takes 3 / 8 = 0.375 s.
	/// </summary>
	private const float moveSpeed = 8f;
	/// <summary>
	/// Sliding height per list level, used as an absolute y; a level 2 entry slides at y = -0.2, so
	/// each level slides at its own lower height.
	/// </summary>
	private const float movingOffset = -0.1f;

	public GameObject ChildListObjectPrefab;
	public int listLevel;
	public int orderValue;

	/// <summary>
	/// Set when a slide lowered the entry to movingPositionY, so Update knows to restore
	/// idlePositionY when the tween ends.
	/// </summary>
	private bool isSunkDown;

	private ExpandingListItem[] childListItems;
	private ExpandingListManager expandingListManager;

	private float idlePositionY;
	private float movingPositionY;

	private int childListItemsMovingCount;

	private BraleRix.BraleRixMover braleRixMover;

	private Vector3 _size;
	

	#region Properties
	/// <summary>
	/// Becomes true only after the spawned children finish sliding in, and false once they are
	/// destroyed.
	/// </summary>
	public bool isExpanded
	{
		get; private set;
	}

	/// <summary>
	/// Hidden entries drop out of sublistHeight, and their renderers go off when their next slide
	/// finishes.
	/// </summary>
	public bool isHidden
	{
		get; set;
	}

	public ExpandingListItem parentListItem
	{
		get; set;
	}

	public ExpandingListItemState state
	{
		get; private set;
	}

	/// <summary>
	/// Sum of the z depths of the visible children; three visible children of depth 1 give 3. Needs
	/// the children array to exist.
	/// </summary>
	public float sublistHeight
	{
		get
		{
			float height = 0f;
			for (int i = 0; i < childListItems.Length; i++)
			{
				// Count only the visible children
				if (!childListItems[i].isHidden)
				{
					height += childListItems[i].size.z;
				}
			}
			return height;
		}
	}

	/// <summary>
	/// This entry's right, back corner. Children are anchored here, so they align with its right
	/// edge and start at its back edge.
	/// </summary>
	public Vector3 childAnchorPosition
	{
		get
		{
			Vector3 position = transform.position;
			position += Vector3.right * size.x * 0.5f;
			position += Vector3.back * size.z * 0.5f;
			return position;
		}
	}

	/// <summary>
	/// World-space bounds of the MeshRenderer, read once and cached; a zero result counts as
	/// uncached and is read again.
	/// </summary>
	public Vector3 size
	{
		get
		{
			if (_size == Vector3.zero)
			{
				MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
				Bounds bounds = meshRenderer.bounds;
				_size = bounds.size;
			}
			return _size;
		}
	}
	#endregion

	#region Private Methods
	/// <summary>
	/// Waiting until every registered entry is Idle keeps the upward slide from starting while
	/// grandchildren still move, because MoveDistance refuses busy entries.
	/// </summary>
	private IEnumerator CollapseCompletely()
	{
		for (int i = 0; i < childListItems.Length; i++)
		{
			childListItems[i].Collapse();
		}
		while (!expandingListManager.isReadyToExpand)
		{
			yield return null;
		}
		// Update waits in Collapsing for the children's slide to end; the same call lifts the
		// later entries on ancestor levels by this height.
		state = ExpandingListItemState.Collapsing;
		expandingListManager.MoveListItems(sublistHeight, childListItems[0], true);
	}

	/// <summary>
	/// Toggles every renderer on this entry and all of its transform children.
	/// </summary>
	private void SetVisible(bool value)
	{
		Renderer[] groupRenderers = transform.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < groupRenderers.Length; i++)
		{
			groupRenderers[i].enabled = value;
		}
	}

	/// <summary>
	/// Each branch sets enabled = false once back in Idle, so idle entries skip per-frame polling
	/// until a new action re-enables them.
	/// </summary>
	private void Update()
	{
		switch (state)
		{
			case ExpandingListItemState.Collapsing:
				{
					bool readyToDestroyAll = true;
					for (int i = 0; i < childListItems.Length; i++)
					{
						if (childListItems[i].state != ExpandingListItemState.Idle)
						{
							readyToDestroyAll = false;
						}
					}
					if (readyToDestroyAll)
					{
						for (int i = 0; i < childListItems.Length; i++)
						{
							expandingListManager.RemoveListItem(childListItems[i]);
							Destroy(childListItems[i].gameObject);
						}
						// Clearing the array lets a later Expand pass its null check.
						childListItems = null;
						isExpanded = false;
						state = ExpandingListItemState.Idle;
						enabled = false;
					}
				}
				break;

			case ExpandingListItemState.Expanding:
				{
					bool readyToSwitchState = true;
					for (int i = 0; i < childListItems.Length; i++)
					{
						if (childListItems[i].state != ExpandingListItemState.Idle)
						{
							readyToSwitchState = false;
						}
					}
					if (readyToSwitchState)
					{
						isExpanded = true;
						state = ExpandingListItemState.Idle;
						enabled = false;
					}
				}
				break;

			case ExpandingListItemState.Moving:
				{
					if (braleRixMover == null)
					{
						Debug.LogError(gameObject.name + ": BraleRixMover is null!");
						return;
					}
					if (!braleRixMover.isMoving)
					{
						// On arrival, the hidden flag takes effect and the entry returns to the
						// height it had after Initialize.
						SetVisible(!isHidden);
						if (isSunkDown)
						{
							transform.position = new Vector3(transform.position.x, idlePositionY, transform.position.z);
							isSunkDown = false;
						}
						state = ExpandingListItemState.Idle;
						enabled = false;
					}
				}
				break;
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Ignored unless the entry is expanded and Idle, so a repeated call during a collapse does
	/// nothing.
	/// </summary>
	public void Collapse()
	{
		if (!this.isExpanded) return;
		if (childListItems == null) return;
		if (state == ExpandingListItemState.Idle)
		{
			StartCoroutine(CollapseCompletely());
			enabled = true;
		}
	}

	/// <summary>
	/// Only a collapsed, Idle entry with a child prefab expands. The count must be at least 1,
	/// because the slide targets child 0.
	/// </summary>
	public void Expand(int count)
	{
		if (isExpanded) return;
		if (ChildListObjectPrefab == null) return;
		if (childListItems != null) return;
		if (state == ExpandingListItemState.Idle)
		{
			state = ExpandingListItemState.Expanding;
			enabled = true;
			childListItems = new ExpandingListItem[count];
			for (int i = 0; i < count; i++)
			{
				GameObject childListItemObject = Instantiate(ChildListObjectPrefab);
				childListItems[i] = childListItemObject.GetComponent<ExpandingListItem>();
				// Child i gets offset count - i - 1, so child 0 starts highest. With 3 children of
				// depth 1, child 0 starts 2.5 past the anchor, and the -3 slide lands it 0.5
				// behind, directly under this entry.
				childListItems[i].Initialize(i, count - i - 1, this, expandingListManager);
			}
			expandingListManager.MoveListItems(-sublistHeight, childListItems[0], true);
		}
	}

	/// <summary>
	/// Returns the first expanded child, or null; children must exist.
	/// </summary>
	public ExpandingListItem GetExpandedChildItem()
	{
		ExpandingListItem expandedItem = null;
		for (int i = 0; i < childListItems.Length; i++)
		{
			if (childListItems[i].isExpanded)
			{
				expandedItem = childListItems[i];
				break;
			}
		}
		return expandedItem;
	}

	/// <summary>
	/// Hides children ordered before the target and shows the rest; this shows up when each child's
	/// next slide ends.
	/// </summary>
	public void SetHiddenItemsAbove(ExpandingListItem targetListItem)
	{
		for (int i = 0; i < childListItems.Length; i++)
		{
			if (childListItems[i].orderValue < targetListItem.orderValue)
			{
				childListItems[i].isHidden = true;
			}
			else
			{
				childListItems[i].isHidden = false;
			}
		}
	}
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Places the entry half its size left of and forward of the anchor, then offsetCount depths
	/// further forward. Its level is one more than the parent's, or 0 for a root. Registering it
	/// with the manager also parents its transform there.
	/// </summary>
	public void Initialize(int order, int offsetCount, ExpandingListItem parentListItem, ExpandingListManager expandingListManager, Vector3 anchorPosition)
	{
		this.parentListItem = parentListItem;
		this.expandingListManager = expandingListManager;
		orderValue = order;
		if (parentListItem == null)
		{
			listLevel = 0;
		}
		else
		{
			listLevel = parentListItem.listLevel + 1;
		}
		Vector3 position = anchorPosition;
		position += Vector3.left * size.x * 0.5f;
		position += Vector3.forward * size.z * 0.5f;
		position += Vector3.forward * offsetCount * size.z;
		transform.position = position;
		idlePositionY = transform.position.y;
		movingPositionY = movingOffset * listLevel;
		gameObject.name += " " + order.ToString();
		expandingListManager.AddListItem(this);
	}

	/// <summary>
	/// Root entries anchor at the world origin; children anchor at the parent's
	/// childAnchorPosition.
	/// </summary>
	public void Initialize(int order, int offsetCount, ExpandingListItem parentListItem, ExpandingListManager expandingListManager)
	{
		Vector3 anchorPosition = Vector3.zero;
		if (parentListItem != null)
		{
			anchorPosition = parentListItem.childAnchorPosition;
		}
		Initialize(order, offsetCount, parentListItem, expandingListManager, anchorPosition);
	}

	public void MoveDistance(float distance, int targetListLevel, int targetOrderValue)
	{
		// The manager calls this on every registered entry, so this filter chooses which ones
		// slide: the target level, at or after the target's order.
		if (listLevel == targetListLevel)
		{
			if (orderValue >= targetOrderValue)
			{
				// Refusing a busy entry keeps a running tween from being replaced.
				if (state != ExpandingListItemState.Idle)
				{
					Debug.LogError(gameObject.name + ": Can't move while in ExpandingListItemState." + state);
					return;
				}
				else
				{
					SetVisible(true);
				}
				Vector3 newPosition = transform.position + Vector3.forward * distance;
				float time = Mathf.Abs(distance / moveSpeed);
				// A zero distance moves in place without entering Moving, so no sink or restore
				// happens.
				if (time == 0f)
				{
					transform.position = newPosition;
				}
				else
				{
					state = ExpandingListItemState.Moving;
					isSunkDown = true;
					transform.position = new Vector3(transform.position.x, movingPositionY, transform.position.z);
					newPosition = new Vector3(newPosition.x, movingPositionY, newPosition.z);
					if (braleRixMover == null)
					{
						braleRixMover = gameObject.AddComponent<BraleRix.BraleRixMover>();
					}
					braleRixMover.MoveToPosition(newPosition, time);
					enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Pulls child 0 back to just behind this entry's back edge through the manager's level-wide
	/// slide.
	/// </summary>
	public void ResetChildListItems()
	{
		expandingListManager.PullListItemToTop(childListItems[0]);
	}

	/// <summary>
	/// Same slide as MoveDistance but with no level or order filter; the caller picks the entries.
	/// </summary>
	public void SlideDistance(float distance)
	{
		if (state != ExpandingListItemState.Idle)
		{
			Debug.LogError(gameObject.name + ": Can't slide while in ExpandingListItemState." + state);
			return;
		}
		else
		{
			SetVisible(true);
		}
		Vector3 newPosition = transform.position + Vector3.forward * distance;
		float time = Mathf.Abs(distance / moveSpeed);
		if (time == 0f)
		{
			transform.position = newPosition;
		}
		else
		{
			state = ExpandingListItemState.Moving;
			isSunkDown = true;
			transform.position = new Vector3(transform.position.x, movingPositionY, transform.position.z);
			newPosition = new Vector3(newPosition.x, movingPositionY, newPosition.z);
			if (braleRixMover == null)
			{
				braleRixMover = gameObject.AddComponent<BraleRix.BraleRixMover>();
			}
			braleRixMover.MoveToPosition(newPosition, time);
			enabled = true;
		}
	}
	#endregion
}
