/*
 * While the player is inside this trigger and running action 1, keeps them out of the region where
 * both x and z exceed the corner (x, z) by snapping them to the nearer edge.
 */
using UnityEngine;

[System.Serializable]
public class PlayerBypass:MonoBehaviour {
	public float x=-2;
	public float z=-4;
	
	private bool stat;
	
	private Transform player;

	public void  Start (){
		player=Cont.use.player.transform;
	}

	public void  Update (){
		if(stat){
			if((player.position.z>z)&&(player.position.x>x)&&Cont.use.player.cAction==1){
				// Snaps the smaller overshoot. For example, with x -1.5, z -3.2 and corner (-2,
				// -4), 0.8 − 0.5 > 0, so x becomes -2.
				if((player.position.z-z-(player.position.x-x))>0){
					player.position=new Vector3(x,player.position.y,player.position.z);
				}else{
					player.position=new Vector3(player.position.x,player.position.y,z);
				}
			}
		}
	}

	public void  OnTriggerEnter ( Collider c  ){
		if(c.CompareTag("Player")){
			stat=true;
		}
	}

	public void  OnTriggerExit ( Collider c  ){
		if(c.CompareTag("Player")){
			stat=false;
		}
	}
}
