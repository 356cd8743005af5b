/*
 * Each frame, turns this object to face a target: the "Player"-tagged object found at start, or
 * the main camera when CameraRotate is set. It then subtracts currect from the resulting Euler
 * angles.
 */
using UnityEngine;

[System.Serializable]
public class CameraRotation:MonoBehaviour {
	public GameObject target;
	public bool FindPlayer;
	public bool CameraRotate;
	
	private Vector3 relativePos;
	private Quaternion rotation;
	public Vector3 currect;

	public void  Start (){
		if(FindPlayer){
			target=GameObject.FindWithTag("Player");
		}
	}

	public void  Update (){
		if(CameraRotate && (Camera.main!=null)){
			target=Camera.main.gameObject;
		}
		if(target!=null){
			relativePos=target.transform.position-transform.position;
			rotation=Quaternion.LookRotation(relativePos);
			transform.rotation=rotation;
			transform.eulerAngles=transform.eulerAngles-currect;
		}
	}
}
