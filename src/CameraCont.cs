/*
 * Moves the camera sideways in response to a mouse or touch drag when the screen is in portrait,
 * and puts it at x 0 in landscape. Scroll turns a drag into a new x and lets the camera go past
 * camLimit by an overshoot that eases back after release. Shop tweens the main camera into one of
 * two shop poses or back to the default pose, and swaps culling masks. Shop sets smooth while it
 * runs, which stops Update from panning. State is read from Cont.use, and the static use points at
 * this instance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraCont:MonoBehaviour {
	public Vector2 camLimit;
	public LayerMask[] layers;
	
	private Vector2 lastPosition;
	private float camPosX;
	private float newPosX;
	private bool swiping;
	private float tr;
	private float shift;
	[System.NonSerialized]
	public static CameraCont use;
	
	public bool scrollStat;
	private bool smooth;
	
	public IEnumerator  Start (){
		use=this;
		// Reads Cont.use.player only at the end of the first frame, then centres on the player's
		// x.
		yield return new WaitForEndOfFrame();
		var cPosX=transform.position;
		cPosX.x=Cont.use.player.transform.position.x;
		transform.position=cPosX;
	}

	public void  Update (){
		// Panning is enabled only when the screen is taller than it is wide.
		scrollStat=Screen.width<Screen.height;
		if((!smooth)&&(!Cont.use.shop)){
			if(scrollStat){
				// Panning pauses while a help title is shown or the menu is open.
				if(Cont.use.helpText[0]==string.Empty && !Cont.use.menu){
					var v=Scroll(transform.position.x,camLimit,7,true);
					var cPosX=transform.position;
					cPosX.x=v;
					transform.position=cPosX;
				}
			}else{
				var cPosX2=transform.position;
				cPosX2.x=0;
				transform.position=cPosX2;
			}
		}
	}

	public float  Scroll ( float v , Vector2 limit , float speed , bool shiftStat  ){
		if((Input.GetMouseButton(0))){
			if(!swiping){
				swiping=true;
				lastPosition=Input.mousePosition;
				camPosX=v;
			}else{
				tr=(Input.mousePosition-(Vector3)lastPosition).x;
			}
		}else{
			tr=0;
			swiping=false;
		}
		if(tr!=0 && swiping){
			// Drag pixels are scaled by speed over the screen width. For example, a 100 px drag on
			// a 700 px screen at speed 7 moves the camera 1 unit toward lower x.
			newPosX=(camPosX-tr * speed/Screen.width);
			if(shiftStat){
				// The overshoot is the absolute position beyond limit.y, divided by 7.
				shift=(Mathf.Abs(newPosX)-limit.y)/7;
			}else{
				shift=0;
			}
		}else{
			newPosX=v;
		}
		if((shift>0) && !swiping){
			if(shiftStat){
				// After release, the overshoot decays toward 0 at 5 units per second, which slides
				// the camera back to the limit.
				shift=Mathf.MoveTowards(shift,0,5 * Time.deltaTime);
			}
		}
		// Clamps to the limit and then pushes outward by the overshoot. Inside the limits the
		// overshoot resets.
		if(newPosX<limit.x){
			newPosX=limit.x-shift;
		}else if(newPosX>limit.y){
			newPosX=limit.y+shift;
		}else{
			shift=0;
		}
		return newPosX;
	}

	public IEnumerator  Shop ( bool v  ){
		smooth=true;
		if(v){
			if(Cont.use.shopComputer.pcNum==0){
				iTween.MoveTo(Camera.main.gameObject,new Vector3(-2.475f,0.63f,-5.11f),0.5f);
				iTween.RotateTo(Camera.main.gameObject,new Vector3(0,-95.2f,0),0.5f);
			}else{
				iTween.MoveTo(Camera.main.gameObject,new Vector3(-2.875f,1.05f,-5.275f),0.5f);
				iTween.RotateTo(Camera.main.gameObject,new Vector3(30,-90,0),0.5f);			
			}
			yield return new WaitForSeconds(0.1f);
			// The mask is swapped 0.1 s into the 0.5 s tween. layers needs at least two entries.
			Camera.main.cullingMask=layers[1];
		}else{
			Cont.use.shop=v;
			float x;
			if(scrollStat){
				x=Cont.use.player.transform.position.x;
			}else{
				x=0;
			}
			iTween.MoveTo(Camera.main.gameObject,new Vector3(x,1.5f,-12.95f),0.5f);
			iTween.RotateTo(Camera.main.gameObject,new Vector3(0,0,0),0.5f);
			yield return new WaitForSeconds(0.1f);
			Camera.main.cullingMask=layers[0];
		}
		// The remaining 0.4 s completes the tween before shop is set and panning resumes.
		yield return new WaitForSeconds(0.4f);
		Cont.use.shop=v;
		smooth=false;
	}
}
