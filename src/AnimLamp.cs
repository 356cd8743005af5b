/*
 * Clicking plays the "hitLamp" crossfade, then 2.5 seconds later plays "lamp" again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AnimLamp:MonoBehaviour {
	public Animation anim;
	private int clickCount;
	
	public IEnumerator  OnMouseDown (){
		anim.Stop();
		clickCount++;
		// A newer click changes clickCount, so only the last click's coroutine plays "lamp" again.
		int cClickCount=clickCount;
		anim.CrossFade("hitLamp",0.5f);
		yield return new WaitForSeconds(2.5f);
		if(cClickCount==clickCount){
			anim.Play("lamp");
		}
	}
}
