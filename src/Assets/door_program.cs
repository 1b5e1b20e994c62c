/*
 * Swings a door about its yaw. On starts an opening swing with a sound; Update turns 4 degrees per
 * frame toward open_rot and snaps there. Next, once the player is more than 1.8 units away
 * horizontally, it plays the close sound and swings back to close_rot. flag gates all movement,
 * and ones leaves the door open after its first opening.
 */
using UnityEngine;

[System.Serializable]
public class door_program : MonoBehaviour {

	public bool open;
	public bool move;
	public float open_rot;
	public float close_rot;

	public GameObject player;
	
	public bool flag=false;
	public bool ones=false;
	
	
	public AudioClip SE_open;
	public AudioClip SE_close;

	public virtual void Start () {
		open=false;
		player=GameObject.FindGameObjectWithTag("Player");
	}
	
	public virtual void Update () {
		
		if(flag){
			if(open) {
			
				if(move){
					// Turns down when at or above the target, otherwise up; the step is per frame,
					// not scaled by time.
					if(transform.eulerAngles.y >= open_rot){
						transform.eulerAngles=new Vector3( transform.eulerAngles.x,transform.eulerAngles.y-4,transform.eulerAngles.z);
					}else{
						transform.eulerAngles=new Vector3( transform.eulerAngles.x,transform.eulerAngles.y+4	,transform.eulerAngles.z);
					}
				
					// Square roots of squares are absolute values: open_rot 90 and yaw 89 give 1,
					// so the door snaps to 90.
					if(Mathf.Sqrt(open_rot*open_rot)-Mathf.Sqrt(transform.eulerAngles.y*transform.eulerAngles.y)<=1){
						move=false;
						open=false;
						transform.eulerAngles=new Vector3( transform.eulerAngles.x,open_rot,transform.eulerAngles.z);
						// With ones set, movement stops here, so the door never closes.
						if(ones) flag=false;
					}
				}

			}else{

				
				
				if(GetDist()>1.8f ){
					if(!move){
						audio.PlayOneShot(SE_close);
						move=true;
					}
				}
				
				
				if(move){
					if(transform.eulerAngles.y >= close_rot){
						transform.eulerAngles=new Vector3( transform.eulerAngles.x,transform.eulerAngles.y-4,transform.eulerAngles.z);
					}else{
						transform.eulerAngles=new Vector3( transform.eulerAngles.x,transform.eulerAngles.y+4	,transform.eulerAngles.z);
					}
				
					// Finishing the close clears flag, so the door idles until the next On.
					if(transform.eulerAngles.y-close_rot<=1){
						move=false;
						transform.eulerAngles=new Vector3( transform.eulerAngles.x,close_rot,transform.eulerAngles.z);
						flag=false;
					}
				}

			}
		}
	}
	
	public virtual void On() {
		open=true;
		move=true;
		flag=true;
		audio.PlayOneShot(SE_open);
	}
	
	public virtual float GetDist() {
		float dist;
		// Horizontal distance only; height is ignored.
		dist=Mathf.Sqrt((transform.position.x-player.transform.position.x)*(transform.position.x-player.transform.position.x)+
			(transform.position.z-player.transform.position.z)*(transform.position.z-player.transform.position.z));
		return dist;
	}
}
