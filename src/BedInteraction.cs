/*
 * Lets the bed take back a carried pillow, restoring both player arms. Update hides the bed's
 * first action while no pillow is chosen and sets the player's GUI offset to match.
 */
using System;
using UnityEngine;

[Serializable]
public class BedInteraction : MonoBehaviour
{
	public ClickObject ClickTarget;

	public virtual void ObjectAnswer()
	{
		if (Cont.use.pillowArm.activeInHierarchy)
		{
			Cont.use.PillowReset();
			Cont.use.pillowArm.SetActive(false);
			Cont.use.player.arm[0].SetActive(true);
			Cont.use.player.arm[1].SetActive(true);
		}
	}

	public virtual void Update()
	{
		ClickTarget.actions[0].hide = Cont.use.data.pillow == 0;
		if (!ClickTarget.actions[0].hide)
		{
			// Pillow is 1-based here (0 means none), so pillow - 1 indexes its timer; the
			// sub-action unlocks only past 86400.
			ClickTarget.actions[0].actions[0].enabled = Cont.use.data.pillowTimer[Cont.use.data.pillow - 1] > 86400;
			Cont.use.player.playerSettings[3].guiCurrect.y = 1.5f;
		}
		else
		{
			Cont.use.player.playerSettings[3].guiCurrect.y = 2f;
		}
	}
}
