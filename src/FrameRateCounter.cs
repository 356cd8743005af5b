/*
 * Measures frame rate in batches: OnEnable starts FPS, which fills FpsSamples one reading per
 * wait, stores their rounded mean in FrameRate, then calls OnEnable for the next batch. OnGUI
 * shows the last mean bottom-left once one exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FrameRateCounter : MonoBehaviour
{
	public int FrameRate;
	private float currentTime;
	public float[] FpsSamples;
	[NonSerialized]
	public static FrameRateCounter use;

	public bool showFPS;
	private float fpsSum;

	public FrameRateCounter()
	{
		currentTime = 0.1f;
		showFPS = true;
	}

	public virtual void Start()
	{
		use = this;
	}

	public virtual void OnEnable()
	{
		fpsSum = 0f;
		// With no samples a batch can never finish, so the component logs and turns itself off.
		if (FpsSamples.Length != 0)
		{
			StartCoroutine_Auto(FPS());
		}
		else
		{
			Debug.LogError("FPS FAIL", gameObject);
			enabled = false;
		}
	}

	public virtual void OnDisable()
	{
		// A disabled behaviour's coroutines run on, so the batch stops here and OnEnable starts a new one.
		StopAllCoroutines();
	}

	public virtual IEnumerator FPS() {
        var i = 0;
        while (i < FpsSamples.Length)
        {
            // At timeScale 1 a 0.02 s frame reads 50; slowed time lowers the reading.
            FpsSamples[i] = Time.timeScale / Time.deltaTime;
            fpsSum += FpsSamples[i];
            yield return new WaitForSeconds(Time.deltaTime);
            i++;
        }

        FrameRate = (int)Mathf.Round(fpsSum / FpsSamples.Length);
        OnEnable();
    }

	public virtual void OnGUI()
	{
		if (showFPS)
		{
			if (FrameRate != 0)
			{
				GUI.Label(new Rect(10f, Screen.height - 30, 200f, 50f), "FPS: " + FrameRate);
			}
		}
	}
}
