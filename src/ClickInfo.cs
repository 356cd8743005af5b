/*
 * Clicking puts this object's title and text into the shared help text.
 */
using UnityEngine;

[System.Serializable]
public class ClickInfo:MonoBehaviour {
	public string title;
	public string text;
	
	public void  OnMouseDown (){
		Cont.use.helpText[0]=title;
		Cont.use.helpText[1]=text;
	}
}
