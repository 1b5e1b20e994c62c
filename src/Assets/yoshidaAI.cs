/*
 * Moves a character toward the player once On(true) has been called twice: the first call starts a
 * sound, the second moves the character to a fixed spot and makes it walk. While the pause flag is
 * off and mode is 2, it wanders past obstacles while its view of the player is blocked, and
 * otherwise turns toward the player. Within 5 units it bows and switches to mode 3, where it only
 * keeps facing the player. A CharacterController moves it with its own gravity. After 30 seconds
 * in mode 2 or 3, or 5 seconds after the bow, it removes itself and leaves item behind.
 */
using UnityEngine;

[ System.Serializable ]
public class yoshidaAI : MonoBehaviour {
	
	public int mode;
	public int cnt;
	/// <summary>
	/// Turning step used when the way ahead is blocked; its sign flips after 50 such turns.
	/// </summary>
	public float Rot = 2.2f;
	
	public float speed;
	
	public float mx;
	public float my;
	public float px;
	public float py;
	public float lx;
	
	public float timer;
	
	public GameObject item;
	

	Vector3 moveDirection = Vector3.zero;
	
	public GameObject armature;
	public GameObject player;
	
	public yoshida_animation other;
	
	//事前処理
	public void Start(){
		armature = GameObject.Find( "yoshida_san" );
		player = GameObject.FindGameObjectWithTag( "Player" );
		other = armature.gameObject.GetComponent( typeof(yoshida_animation) ) as yoshida_animation;
	}
	
	//プレイヤーとの位置関係Get
	
	
	public void Update () {
		
		// Nothing moves or counts while playerControl.pause is set.
		if( !playerControl.pause ){
		
		mx = this.transform.position.x;
		my = this.transform.position.z;
		px = player.transform.position.x;
		py = player.transform.position.z;
		
		if( mode==2 || mode==3 ){
		
		timer += Time.deltaTime;
		// Lifetime check; item appears where the character stood.
		if( timer >= 30 ){
			Destroy( this.gameObject );
			
			Instantiate( item, gameObject.transform.position, gameObject.transform.localRotation );
		}
		
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		// Forward velocity is only renewed on the ground; in the air it keeps the last value while
		// gravity builds up.
		if (controller.isGrounded) moveDirection = transform.TransformDirection(new Vector3(0, 0, speed));
		
		//重力操作
		moveDirection.y -= 8 * Time.deltaTime;
		
		
		if( mode == 2 ){
		if( CheckRayHit() ) Move_AI();
		else{
			Look();
			if( Dist() ){
				mode = 3;
				other.animation.wrapMode = WrapMode.Once;
				other.animation.Play( "yoshida_rei" );
				speed = 0;
				other.audio.Stop();
				// Starting at 25 leaves 5 seconds before it disappears.
				timer = 25;
			}
		}}
		
		
		if( mode==3 ) Look();
		
		
		
		
		
		
		controller.Move(moveDirection * Time.deltaTime);
		
		}
		}	
	}
	
	
	public void On ( bool flag ){
		if( flag ){
			if( mode == 0 ){
				mode = 1;
				other.gameObject.audio.Play();
			}
			
			else	if( mode == 1 ){
				mode = 2;
		
				other.audio.Stop();
				// Each walk starts from the same fixed spot.
				transform.position = new Vector3( -47.5f, 12.0f, -26.4f );
				
				other.animation.wrapMode = WrapMode.Loop;
				other.animation.Play( "yoshida_walk" );
				speed = 1.8f;
				other.Walk();
				other.Open();
			}
		}
	}
	
	
	public bool CheckRayHit () {
	
		Ray ray_f = new Ray ( transform.position, (player.transform.position - this.transform.position) );
		// Horizontal distance only; mx, my, px and py are x and z.
		float dist = Mathf.Sqrt( (px-mx)*(px-mx) + (py-my)*(py-my) );
		bool hitF = false;
		
		RaycastHit HIT_LAYER_F = new RaycastHit();
		if( !Physics.Raycast( ray_f, out HIT_LAYER_F, dist ) ) return false;
		float check_dist_F = dist - HIT_LAYER_F.distance;
		
		// A hit counts as blocking only when it is at least 1 unit short of the player, so a hit
		// right at the player does not.
		if(check_dist_F >= 1.0f ) hitF = true;
		else hitF = false;
		
		return hitF ;
	}
	
	
	//自動操縦
	public void Move_AI () {
		Ray ray_f = new Ray ( transform.position, transform.forward );
		// hitR comes from this ray, which points along -transform.right.
		Ray ray_r = new Ray ( transform.position, -transform.right );
		Ray ray_l = new Ray ( transform.position, transform.right );
		
		RaycastHit hit= new RaycastHit();
		bool hitF = false;
		bool hitR = false;
		bool hitL = false;
		
		if( Physics.Raycast( ray_f, out hit, 2.3f ) )hitF = true;
		else hitF = false;
		
		if( Physics.Raycast( ray_r, out hit, 2 ) ) hitR = true;
		else hitR = false;
		
		if( Physics.Raycast( ray_l, out hit, 2 ) )hitL = true;
		else hitL = false;
		
		
		// With the front blocked and one side clear, it turns 2.2 degrees away from the blocked
		// side.
		if( hitF ) if(hitR && !hitL ) transform.Rotate( 0,	2.2f, 0 );
		if( hitF ) if(hitL && !hitR ) transform.Rotate( 0, -2.2f, 0 );
		
		
		// With the front blocked and both sides clear or both blocked, it turns by Rot and counts
		// the turn.
		if( hitF && !hitR && !hitL ){
			transform.Rotate( 0, Rot, 0 );
			cnt++;
		}
	
		if ( hitF )
		if ( hitL ){
		if ( hitR ){
			transform.Rotate( 0, Rot, 0 );
			cnt++;
		}}
	
		if ( cnt >= 50 ){
			Rot *= -1;
			cnt = 0;
		}
	}
	
	public void Look () {
	
		float ay = transform.eulerAngles.y;
		if(ay>180)ay-=360;
		ay = ay/180*Mathf.PI;
		
		
		
		// The player's offset along the character's own x axis, used as the turn in degrees. At
		// yaw 0 with the player 3 units along +x, it turns 3 degrees this frame.
		lx = ( px - mx )*Mathf.Cos( -ay ) + ( py -my )*Mathf.Sin(-ay);
		
		transform.Rotate( 0,lx ,0 );
	}
	
	public bool Dist () {
		float dist = Mathf.Sqrt( (px-mx)*(px-mx) + (py-my)*(py-my) );
		// True within 5 units horizontally.
		return (dist < 5)?true:false;
	}
	
	public void Main () {}
}
