using UnityEngine;
using System.Collections;

[System.Serializable]
public class Door : MonoBehaviour
{
	/// <summary>
	/// Sent by the door's ClickObject once the player stands before it. A knock event is closed by
	/// that event's own answers; otherwise the door closes once the deliveries are handed out.
	/// </summary>
	public IEnumerator ObjectAnswer ()
	{
		GetComponent<Animation>().Play("open");
		bool knock = Cont.use.data.doorEvent > 0;
		yield return StartCoroutine(Cont.use.DoorOpen());
		if(!knock)
			Close();
	}
	
	public void Close ()
	{
		GetComponent<Animation>().Play("close");
	}
}
