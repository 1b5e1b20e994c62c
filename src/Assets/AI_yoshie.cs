/*
 * An enemy that waits, then spawns and chases the player across the ground plane. While flag is
 * false, Update counts timer_rndm and after 10 seconds places the enemy on the RPOS point farthest
 * from the player and sets flag. Once active and not paused, each frame caches the player's and
 * its own x/z into px, py, mx and my, which Look, CheckPos, CheckRayHit, DistInPlayer and SetPos
 * read, so those calls must follow the caching. Within 30 units it checks progress every 0.2 s; a
 * stalled check switches to RandomMove sidestepping and adds to T until TimerPos teleports it.
 */
using UnityEngine;

[System.Serializable]
public class AI_yoshie : MonoBehaviour {

	/// <summary>
	/// Grows by 0.2 for each stalled check in CheckPos; TimerPos teleports once it reaches 5, which
	/// is 25 stalled checks.
	/// </summary>
	public float T;
	public bool flag=false;

public GameObject player;
public float speed;//speed
public float x_speed;
public float rot_speed;
public float gravity;
/// <summary>
/// py and my hold z coordinates, not y.
/// </summary>
public float px; //playerposition
public float py;
public float mx; //aiposition
public float my;
public float lx;
public float rad;
public bool rndmFlag=false;
public bool left ;

/// <summary>
/// Filled in Start with four points, used for the first spawn, for respawn after falling and for
/// teleports.
/// </summary>
public Vector3[] RPOS;
public float timer_chkPos;
public Vector3 old_pos;
public float timer_rndm;
/// <summary>
/// Delay before RandomMove flips side; grows by 2 on each flip and is reset to 2 by CheckPos and
/// DistInPlayer.
/// </summary>
public float rndm_time=1 ;

private Vector3 moveDirection = Vector3.zero;


	public virtual void Start () {
		player=GameObject.FindGameObjectWithTag("Player");
		old_pos=transform.position;

		RPOS=new Vector3[4];
		RPOS[0]=new Vector3(6.9f ,2.8f , -13.7f);
		RPOS[1]=new Vector3(2.8f ,3.5f ,42 );
		RPOS[2]=new Vector3(-44.8f ,1.7f , 44.8f);
		RPOS[3]=new Vector3(-17.6f ,13.3f , 9);
	}
	
	public virtual void Update () {
		if(flag){
				if(!playerControl.pause){
		px=player.transform.position.x;
		py=player.transform.position.z;
		mx=transform.position.x;
		my=transform.position.z;
		
				CharacterController controller = GetComponent<CharacterController>();
				if (controller.isGrounded) {
					 // Local velocity scaled by speed again, so forward grows with speed squared:
					 // speed 2 and x_speed 0.6 give (1.2, 0, 4). It is only rebuilt when grounded,
					 // so in the air the last horizontal velocity is kept.
					 moveDirection = new Vector3(x_speed, 0,speed );
					moveDirection = transform.TransformDirection(moveDirection);
					moveDirection *= speed;
				}
				TimerPos();
				 if(DistInPlayer() ){
				  CheckPos();	
				 if(!rndmFlag)	Look();
				 if(rndmFlag) RandomMove();
				}else{  Look();}
					// Gravity builds up on y each frame until a grounded frame rebuilds the vector
					// with y at 0.
					moveDirection.y -= gravity * Time.deltaTime;
	controller.Move(moveDirection * Time.deltaTime);
				//out of the range
				if(transform.position.y<-24){ 
					transform.position=RPOS [Random.Range(0,RPOS.Length)] ;
				}
			}
		}else{
			timer_rndm+=Time.deltaTime;
			if(timer_rndm>=10){
				int i;

				// Despite its name, min ends as the largest distance; the second loop places the
				// enemy on the first point matching it.
				float min=0;
				for(i=0;i<RPOS.Length;i++){
					if(min<Vector3.Distance(RPOS [i] ,player.transform.position)){
					min=Vector3.Distance(RPOS [i] ,player.transform.position);
					}
				}
				for(i=0;i<RPOS.Length;i++){
					if(Vector3.Distance(RPOS [i] ,player.transform.position)==min){
						transform.position=RPOS[i];
						flag=true;
						break;
					}
				}

			}
		}
	}

	//look at near the player
	public virtual void Look() {
		// eulerAngles.y lies in [0, 360); it is mapped to (-180, 180] and then to radians.
		rad=transform.eulerAngles.y;
		
			if(rad >180) rad-=360;
		 
		rad=rad/180*3.1415925f;
	    // lx is the player's offset along the enemy's local x axis; positive means the player is
	    // to the right, and positive yaw turns right. A player 5 units to the right turns it 4
	    // degrees this frame, not scaled by time.
	    lx=(px-mx)*Mathf.Cos(-rad)+(py-my)*Mathf.Sin(-rad);
		transform.Rotate(   0,   lx*0.8f , 0);
	}

	//after 5 seconds ,Teleportation
	public virtual void TimerPos() {
		if(T>=5){

			transform.position=RPOS[Random.Range(0,RPOS.Length)];
			T=0;
		}


	}

	//compering the old position and the newposition
	public virtual void CheckPos() {
		timer_chkPos+=Time.deltaTime;

		if(timer_chkPos>=0.2f){

			// Horizontal distance moved since old_pos.
			float difPos=Mathf.Sqrt((old_pos.x-mx)*(old_pos.x-mx)+(old_pos.z-my)*(old_pos.z-my));

			float d=difPos;
			timer_chkPos=0;

			Debug.Log(d);
			Debug.DrawLine(old_pos ,new Vector3(old_pos.x,old_pos.y+1,old_pos.z));
			// A false result means nothing blocks the way at least 1 unit short of the player, so
			// sidestepping is cancelled.
			if(!CheckRayHit() ){
				rndmFlag=false;
				timer_rndm=0;
				rndm_time=2;
				x_speed=0;
			}
			// Under 0.4 units in 0.2 s counts as stalled; old_pos is kept so the next check
			// measures from the same point.
			if(d<0.4f){
				rndmFlag=true;
				T+=0.2f;
			}
			else	old_pos=transform.position;
		}
	}
	
	
	
	public virtual void SetPos(string name) {
		// Teleports to a point for the named item only when more than 30 units from the player;
		// other names do nothing.
		float distSquare=Mathf.Sqrt((px - mx) * (px - mx) + (py - my) * (py - my));
       if(distSquare>30){
		switch(name){
		case "gasoline":transform.position =new Vector3(13.86f,4,48.16f);break;
		case "oil":transform.position=new Vector3(6.82f,1.99f,-41.84f);break;
		case "plug":transform.position = new Vector3(8.2f,11.75f,-36.48f);break;
		}
	  }
	}




	//when it had been taken the item then the AI go to used the different way.
	//left=false go to right,left=true to left and rndmFlag is a index of collision detection.
	//when it was true then start to change the direction.
	//it had been danger of killing player when it had happened unexpectedly.
	public virtual void RandomMove() {
		timer_rndm+=Time.deltaTime;
		// Flips side after rndm_time, which grows each time: with rndm_time at 2, flips come after
		// 2, 4 and 6 seconds.
		if(timer_rndm >=rndm_time){
			rndm_time+=2;
			timer_rndm=0;
			
			if(left)left=false;
			else left=true;
		}

		   Ray ray = new Ray(transform.position, transform.forward );
		  RaycastHit hit = new RaycastHit();
		
		// An obstacle within 2 units ahead turns the enemy 0.8 degrees per frame toward its
		// current side.
		if (Physics.Raycast (ray, out hit, 2)) { 
			if(left)    transform.Rotate(0,0.8f,0);
			else        transform.Rotate(0,-0.8f,0);
			}
			
			// Sideways velocity takes effect on the next grounded frame in Update.
			if(left)    x_speed=-0.6f;
			else        x_speed= 0.6f;
	}




	//if it's true then the position of Raycasthit is a part of 
	//body but not part of range of enemys range of field.

	public virtual bool CheckRayHit() {
		Ray ray = new Ray(transform.position, 
						  player.transform.position - transform.position );
	
		  float distSquare=Mathf.Sqrt((px - mx) * (px - mx) + (py - my) * (py - my));
		
		// Within 1.08 units horizontally and under 0.79 vertically (the root of a square is its
		// absolute value) loads GameOver.
		if(distSquare<=(0.08f+1)){
			if((Mathf.Sqrt((player.transform.position.y-transform.position.y)*(player.transform.position.y-transform.position.y))<0.79f)){
				Application.LoadLevel("GameOver");
				return false;

			}
		}
		RaycastHit hit = new RaycastHit();
		bool flag_target;
		// The ray length is the horizontal distance, though the ray points at the player in 3D.
		if(!Physics.Raycast (ray, out hit, distSquare)) return false;
		
		// How far short of the player the hit lies: player 10 away and hit at 3 give 7, so the
		// path counts as blocked.
		float dd=distSquare-(Mathf.Sqrt((mx-hit.point.x)*(mx-hit.point.x)+(my-hit.point.z)*(my-hit.point.z)));
		
		if(dd>=1)
			flag_target=true;
		else
			flag_target=false;
						
			return flag_target;
	}


	public virtual bool DistInPlayer() {
		

		float distSquare=Mathf.Sqrt((px - mx) * (px - mx) + (py - my) * (py - my));

		// Beyond 30 units the sidestep state is reset so a later approach starts fresh.
		if(distSquare>30){
		rndmFlag=false;
		rndm_time=2;
		return false;
		}
		else return true;
	
	}
}
