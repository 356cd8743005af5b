/*
 * Toggles a lamp from a click action and shows its state in that action's text colour, green on
 * and white off. When saveNum is not -1, the state is restored from and stored in that lampStat
 * slot.
 */
using System;
using UnityEngine;

[Serializable]
public class LampSwitch : MonoBehaviour
{
	public ClickObject ClickTarget;

	public int actionNum;

	public GameObject lampObject;

	public int saveNum;

	public LampSwitch()
	{
		actionNum = 2;
		saveNum = -1;
	}

	public virtual void Start()
	{
		if (saveNum != -1)
		{
			lampObject.SetActive(Cont.use.data.lampStat[saveNum]);
			ButtonColor();
		}
	}

	public virtual void LampTurn()
	{
		lampObject.SetActive(!lampObject.activeInHierarchy);
		if (saveNum != -1)
		{
			Cont.use.data.lampStat[saveNum] = lampObject.activeInHierarchy;
		}
		ButtonColor();
	}

	public virtual void ButtonColor()
	{
		if (lampObject.activeInHierarchy)
		{
			ClickTarget.actions[actionNum].textColor = Color.green;
		}
		else
		{
			ClickTarget.actions[actionNum].textColor = Color.white;
		}
	}
}
