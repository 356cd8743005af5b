/*
 * Cycles textures through the renderer's main texture, one per interval seconds. Each OnEnable
 * bumps eventNum and starts a Slide; an older Slide sees the number change and stops, so only the
 * newest loop runs. After the last frame it restarts through OnEnable while enabled and active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class slideshow : MonoBehaviour
{
	public Texture[] textures;
	public float interval;
	private int eventNum;

	public slideshow()
	{
		interval = 0.03f;
	}

	public virtual void OnEnable()
	{
		eventNum += 1;
		StartCoroutine_Auto(Slide());
	}

	public virtual IEnumerator Slide() {
        var cEvent = eventNum;
        var i = 0;
        while (i < textures.Length)
        {
            if (textures.Length > i && eventNum == cEvent && textures[i] != null && enabled)
            {
                GetComponent<Renderer>().material.SetTexture("_MainTex", textures[i]);
                yield return new WaitForSeconds(interval);
            }

            i++;
        }

        yield return new WaitForSeconds(interval);
        if (enabled && eventNum == cEvent && gameObject.activeInHierarchy)
        {
            OnEnable();
        }
    }
}
