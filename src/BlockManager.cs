/*
 * Handles collisions for blocks with itemType 4. Contact with a live block of type 0 or 1 switches
 * the affected animators to the last PlayerController action controller, marks those blocks dead
 * (itemStatus -1) and reports them to GameDrawDead. Any live contact with another block then
 * starts PlayerController.GameOver.
 */
using UnityEngine;

public class BlockManager : MonoBehaviour
{
	public int itemStatus;

	public int itemType;

	public int itemSubType;

	public int itemTag;

	public int itemActionId;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnCollisionEnter(Collision mHit)
	{
		BlockManager selfBlock = base.GetComponent<BlockManager>();
		BlockManager otherBlock = mHit.gameObject.GetComponent<BlockManager>();
		if (!selfBlock || !otherBlock)
		{
			return;
		}
		if (selfBlock.itemType != 4)
		{
			return;
		}
		// A negative itemStatus marks a dead block, and collisions between this pair are switched
		// off so they stop firing.
		if (otherBlock.itemStatus < 0 || selfBlock.itemStatus < 0)
		{
			Physics.IgnoreCollision(mHit.gameObject.GetComponent<Collider>(), base.GetComponent<Collider>());
			return;
		}
		int itemType = otherBlock.itemType;
		int itemSubType = otherBlock.itemSubType;
		int deadActionIndex = PlayerController.instance.stickActions.Length - 1;
		if (itemType == 0)
		{
			// Expects the animator on the first child of the block's first child.
			Animator otherAnimator = mHit.gameObject.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
			otherAnimator.runtimeAnimatorController = PlayerController.instance.stickActions[deadActionIndex];
			otherBlock.itemStatus = -1;
			PlayerController.instance.GameDrawDead(otherBlock.gameObject);
		}
		if (itemType == 1 || itemType == 0)
		{
			Animator selfAnimator = base.gameObject.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
			selfAnimator.runtimeAnimatorController = PlayerController.instance.stickActions[deadActionIndex];
			if (itemType == 1)
			{
				// A type-1 hit turns this block into type 5, so later contacts return at the
				// itemType check.
				selfBlock.itemType = 5;
			}
			selfBlock.itemStatus = -1;
			PlayerController.instance.GameDrawDead(selfBlock.gameObject);
		}
		base.StartCoroutine(PlayerController.instance.GameOver());
	}
}
