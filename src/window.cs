/*
 * Opens and closes a curtain on click by flipping the shared windowOpen flag. GetWindowSetting
 * turns the flag into a target curtain width and ambient colour. Update eases the curtain toward
 * that width at 2 units/s, keeps one edge fixed, and while context.cTime is 0 blends ambient light
 * toward the colour and sets lights from their intensity ranges.
 */
using System;
using UnityEngine;

[Serializable]
public class window : MonoBehaviour
{
	public Transform curtain;
	private float curtainSize;
	public Color closeWindowColor;
	private Color cColor;
	public ClickObject co;
	public Cont context;

	public window()
	{
		curtainSize = 1f;
	}

	public virtual void Start()
	{
		cColor = context.times[0].dirLight;
		GetWindowSetting();
		Vector3 scale = curtain.localScale;
		scale.x = curtainSize;
		curtain.localScale = scale;
	}

	public virtual void Update()
	{
		Vector3 scale = curtain.localScale;
		scale.x = Mathf.MoveTowards(curtain.localScale.x, curtainSize, 2f * Time.deltaTime);
		curtain.localScale = scale;
		// Shifting by half the lost width keeps one edge fixed: width 0.15 puts the curtain at x
		// 0.425.
		float x = (1f - curtain.localScale.x) / 2f;
		Vector3 localPosition = curtain.localPosition;
		localPosition.x = x;
		curtain.localPosition = localPosition;
		if (context.cTime == 0)
		{
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, cColor, Time.deltaTime * 5f);
			for (var i = 0; i < context.times[0].lights.Length && i < context.times[0].intensity.Length; i++)
			{
				// Intensity is x + (y - x)(1.15 - width): open at 0.15 gives y, closed at 1 gives
				// x + 0.15(y - x).
				context.times[0].lights[i].intensity = (context.times[0].intensity[i].y - context.times[0].intensity[i].x) * (1f - curtain.localScale.x + 0.15f) + context.times[0].intensity[i].x;
			}
		}
	}

	public virtual void ObjectAnswer()
	{
		context.data.windowOpen = !context.data.windowOpen;
		GetWindowSetting();
	}

	public virtual void GetWindowSetting()
	{
		if (context.data.windowOpen)
		{
			curtainSize = 0.15f;
			cColor = context.times[0].dirLight;
		}
		else
		{
			curtainSize = 1f;
			cColor = closeWindowColor;
		}
	}
}
