/*
 * Outside the shop, a click opens food selection 0, or event 3 for coffee.
 */
using System;
using UnityEngine;

[Serializable]
public class FoodInteraction : MonoBehaviour
{
	public bool coffee;

	public virtual void OnMouseDown()
	{
		if (!Cont.use.shop)
		{
			if (!coffee)
			{
				Cont.use.EatSelect(0);
			}
			else
			{
				Cont.use.EventStart(3);
			}
		}
	}
}
