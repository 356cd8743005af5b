/*
 * A cat wanders inside the posMin/posMax rectangle, switching between random states, and can be
 * played with, caressed or picked up by the player. Update walks it toward target in state 0,
 * places the click menu beside it in states 0–2, and swaps sprite sorting as the player passes in
 * front or behind. SetAction is the hub: it picks a target or stops, sets drop, plays a clip, and
 * for settings marked once waits 2–4 seconds before rolling a new state. PlayerAction walks the
 * cat to a fixed offset from the player, then hands over to player.Cat and enters state 3, 4 or 5.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CatController : MonoBehaviour
{
	public PlayerSetting[] playerSettings;
	public Vector2 posMin;
	public Vector2 posMax;
	public Animation animator;
	public ClickObject ClickTarget;
	public SpriteRenderer[] allSprite;
	/// <summary>
	/// Vector3.zero counts as no target, so the first Update rolls a random action.
	/// </summary>
	private Vector3 target;
	/// <summary>
	/// Index into playerSettings: 0 walks, 1 and 2 are random idle states, 3–5 come from
	/// PlayerAction.
	/// </summary>
	private int cAction;
	private float speed;
	private Vector3 guiX;
	/// <summary>
	/// True while falling after being put down from state 5; the cat then drops straight to y -1 at
	/// DropSpeed.
	/// </summary>
	private bool drop;

	public virtual void Start()
	{
		// If the first sprite starts at 0 this leaves it at -10, one of the two values Update
		// switches between.
		PlusSortingOrder(-10);
	}

	public virtual void Update()
	{
		if (cAction == 0)
		{
			if (target != transform.position && target != Vector3.zero)
			{
				transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
				// Flips the x scale to face the target; equal x keeps the current facing.
				if (transform.position.x < target.x)
				{
					Vector3 localScale = transform.localScale;
					localScale.x = -0.75f;
					transform.localScale = localScale;
				}
				else
				{
					if (transform.position.x != target.x)
					{
						Vector3 localScale = transform.localScale;
						localScale.x = 0.75f;
						transform.localScale = localScale;
					}
				}
			}
			else
			{
				RandomAction();
			}
		}
		if (cAction < 3)
		{
			if (ClickTarget.MenuStat() && !drop)
			{
				ClickTarget.objName = Cont.use.data.catName;
				guiX.z = Mathf.Abs(Cont.use.player.transform.position.x - transform.position.x);
				// Within 1.5 units the menu is pushed away from the player by 1.5 minus the
				// distance, e.g. player 0.5 to the left gives guiX.x -1 and a menu offset of 0
				// instead of -1.
				if (guiX.z < 1.5f)
				{
					if (Cont.use.player.transform.position.x < transform.position.x)
					{
						guiX.x = -(1.5f - guiX.z);
					}
					else
					{
						if (Cont.use.player.transform.position.x > transform.position.x)
						{
							guiX.x = 1.5f - guiX.z;
						}
					}
				}
				else
				{
					guiX.x = 0f;
				}
				guiX.y = Mathf.MoveTowards(guiX.y, guiX.x, Time.deltaTime * 10f);
				// Height drops 0.5 per action and by half of (7 + z): 3 actions at z -1 give 3.75
				// - 1.5 - 3 = -0.75.
				ClickTarget.customGUIPosition = transform.position + (Vector3)new Vector2(-1f - guiX.y, 3.75f - ClickTarget.actions.Length * 0.5f - (7f + transform.position.z) / 2f);
			}
		}
		else
		{
			// In states 3–5, once the player leaves action 5 the cat returns to wandering.
			if (Cont.use.player.cAction != 5)
			{
				StartCoroutine_Auto(SetAction(0, false));
			}
		}
		// The equality checks make each ±20 shift happen once per crossing, so sorting stays at
		// -10 or 10.
		if (Cont.use.player.transform.position.z < transform.position.z)
		{
			if (allSprite[0].sortingOrder == 10)
			{
				PlusSortingOrder(-20);
			}
		}
		else
		{
			if (allSprite[0].sortingOrder == -10)
			{
				PlusSortingOrder(20);
			}
		}
	}

	public virtual void OnTriggerStay(Collider v)
	{
		if (cAction < 3 && !drop)
		{
			if (v.CompareTag("Player"))
			{
				if (cAction != 0)
				{
					// StartCoroutine runs SetAction up to its first yield, so its speed of 1 is
					// set before SetSpeed(4) overrides it.
					StartCoroutine_Auto(SetAction(0, true));
				}
				SetSpeed(4f);
			}
		}
	}

	public virtual void RandomAction()
	{
		// Integer Range gives 0, 1 or 2; crossfade only when leaving a free state.
		StartCoroutine_Auto(SetAction(UnityEngine.Random.Range(0, 3), cAction < 3));
	}

	public virtual void SetTarget(Vector3 v)
	{
		cAction = 0;
		target = v;
		if (!drop)
		{
			SetSpeed(4f);
		}
		else
		{
			DropSpeed();
		}
		Anim(0, !drop);
	}

	public virtual IEnumerator SetAction(int v, bool smooth) {
        if (v == 0)
        {
            if (!drop)
            {
                target = new Vector3(
                    UnityEngine.Random.Range(posMin.x, posMax.x),
                    -1,
                    UnityEngine.Random.Range(posMin.y, posMax.y)
                );
            }
            else
            {
                // A dropping cat keeps its x and z and falls to y -1, the height of wander
                // targets.
                target = transform.position;
                target.y = -1f;
            }

            // drop is set only when leaving the pickup state 5.
            drop = (cAction == 5);
            if (!drop)
            {
                // Integer Range(1, 2) yields 1, so wandering runs at speed 1.
                SetSpeed(UnityEngine.Random.Range(1, 2));
            }
            else
            {
                DropSpeed();
            }
        }
        else
        {
            if (v < 3)
            {
                drop = false;
            }

            SetSpeed(0f);
        }

        cAction = v;
        // While dropping, state 0 keeps the current clip instead of restarting walk.
        if (!drop || drop && v != 0)
        {
            Anim(v, smooth);
        }

        if (playerSettings[v].once)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(2, 5));
            // Rerolls only if no other call changed the state during the wait.
            if (cAction != 0 && cAction == v)
            {
                RandomAction();
            }
        }
    }

	public virtual void Anim(int v, bool smooth)
	{
		// An empty clip list stops animation; otherwise one clip is picked at random.
		if (playerSettings[v].anim.Length == 0)
		{
			animator.Stop();
		}
		else
		{
			AnimationClip animationClip = playerSettings[v].anim[UnityEngine.Random.Range(0, playerSettings[v].anim.Length)];
			if (smooth)
			{
				animator.CrossFade(animationClip.name, 0.5f);
			}
			else
			{
				animator.Play(animationClip.name);
			}
		}
	}

	public virtual void PlayWithPlayer()
	{
		StartCoroutine_Auto(PlayerAction(1));
	}

	public virtual void Caress()
	{
		StartCoroutine_Auto(PlayerAction(2));
	}

	public virtual void PickUp()
	{
		StartCoroutine_Auto(PlayerAction(3));
	}

	public virtual IEnumerator PlayerAction(int v) {
        StartCoroutine_Auto(Cont.use.ButtonClick());
        // staticPos of setting 3, 4 or 5 is the cat's offset from the player for that action.
        var up = Cont.use.player.transform.position - playerSettings[2+v].staticPos;

        // In the first half second after load the cat snaps into place instead of walking.
        if (Time.timeSinceLevelLoad > 0.5f)
        {
            drop = (v == 3);
            SetTarget(up);
            // SetTarget set state 0, so Update moves the cat until it arrives.
            while (target != transform.position)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            transform.position = up;
        }

        if (v == 2)
        {
            Cont.use.player.playerSettings[5].guiCurrect.y = 2f;
        }
        else
        {
            Cont.use.player.playerSettings[5].guiCurrect.y = 0f;
        }

        Cont.use.player.Cat(true, v);
        StartCoroutine_Auto(SetAction(2 + v, false));
    }

	public virtual void SetSpeed(float v)
	{
		speed = v;
		// At speed 3 the walk clip plays at normal rate.
		animator["walk"].speed = v / 3f;
	}

	public virtual void DropSpeed()
	{
		speed = 10f;
		animator["walk"].speed = 0f;
	}

	public virtual void PlusSortingOrder(int v)
	{
		for (int i = 0; i < allSprite.Length; i++)
		{
			allSprite[i].sortingOrder += v;
		}
	}
}
