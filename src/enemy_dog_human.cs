/// <summary>
/// Runs a chasing enemy: after On() places it, Update waits 1.5 seconds and then drives a
/// CharacterController forward. Each frame CheckRayHit, reading the positions Update cached in px,
/// py, mx and my, chooses between Look, which steers at the visible player, and Move_AI
/// wall-following. 26 blocked seconds trigger a timed spin search (mode 2), and touching the player
/// loads the game-over level.
/// </summary>
[System.Serializable]
public class enemy_dog_human : UnityEngine.MonoBehaviour
{
	public bool flag;
	public bool find;
	public UnityEngine.GameObject target;
	public float speed;
	public int cnt;
	public float Rot;
	public float Rot2;
	public int mode;
	float rot;
	UnityEngine.Vector3 moveDirection;
	float rad;
	float lx;
	float px;
	float py;
	float mx;
	float my;
	public UnityEngine.AudioClip voice;
	public UnityEngine.AudioClip SE_run;
	public UnityEngine.AudioClip SE_find;
	public float timer;
	public float RMtimer;
	public float rand;


	public enemy_dog_human()
	{
		Rot = 2.8f;
		moveDirection = UnityEngine.Vector3.zero;
	}

	public virtual void Start()
	{
		target = UnityEngine.GameObject.FindGameObjectWithTag( "Player" );
		this.gameObject.audio.clip = voice;
	}

	public virtual void Update()
	{
		if ( !playerControl.pause )
		{
			if ( flag )
			{
				if ( mode == 0 )
				{
					timer += UnityEngine.Time.deltaTime;
					if ( timer >= 1.5f )
					{
						timer = 0;
						mode = 1;
						animation.wrapMode = UnityEngine.WrapMode.Loop;
						animation.Play( "dash" );
						audio.clip = SE_run;
						audio.loop = true;
						audio.Play();
					}
				}
				if ( mode == 1 || mode == 2 )
				{
					px = target.transform.position.x;
					py = target.transform.position.z;
					mx = transform.position.x;
					my = transform.position.z;
					timer += UnityEngine.Time.deltaTime;
					// timer is not reset after mode 0, so this fires 300 seconds into the chase;
					// Destroy takes effect at the end of the frame, so the rest of this Update
					// still runs.
					if ( timer >= 300 )
					{
						target.SendMessage( "CheckEnemyFlag", "dogHuman" );
						UnityEngine.Object.Destroy( gameObject );
					}
					UnityEngine.CharacterController controller;
					controller = ( UnityEngine.CharacterController )GetComponent( typeof( UnityEngine.CharacterController ) );
					if ( controller.isGrounded )
					{
						moveDirection = transform.TransformDirection( new UnityEngine.Vector3( rot, 0, 1 ) );
						moveDirection *= speed;
					}
					moveDirection.y -= 8 * UnityEngine.Time.deltaTime;
					// false means a clear line to the player, so steer straight at them and clear
					// the counter that Move_AI uses to reverse its turning.
					if ( !CheckRayHit() )
					{
						Look();
						cnt = 0;
						if ( !find )
						{
							audio.PlayOneShot( SE_find );
							find = true;
						}
					}
					else
					{
						RMtimer += UnityEngine.Time.deltaTime;
						if ( mode == 1 )
						{
							Move_AI();
							// RMtimer grows only on blocked frames and is reset only when a search
							// starts or ends, so 26 blocked seconds in total stop the enemy and
							// start a spin lasting a random 1.8 to 3.4 seconds.
							if ( RMtimer >= 26 )
							{
								rand = UnityEngine.Random.Range( 1.8f, 3.4f );
								animation.Play( "rotation" );
								RMtimer = 0;
								speed = 0;
								mode = 2;
							}
						}
						// Checked after the mode 1 block, so the frame that enters mode 2 already
						// spins once.
						if ( mode == 2 )
						{
							transform.Rotate( 0, Rot, 0 );
							if ( !CheckRayHit() )
							{
								mode = 1;
								animation.Play( "dash" );
								speed = 3.7f;
								RMtimer = 0;
							}
							if ( RMtimer >= rand )
							{
								mode = 1;
								animation.Play( "dash" );
								speed = 3.7f;
								RMtimer = 0;
							}
						}
							if ( find )
								find = false;

					}
					controller.Move( moveDirection * UnityEngine.Time.deltaTime );
				}
			}
		}
	}

	public virtual void On()
	{
		// A second call only clears flag, which freezes the enemy without resetting mode or
		// timers.
		if ( flag )
			flag = false;
		else
		{
			flag = true;
			gameObject.audio.Play();
			gameObject.animation.Play();
			gameObject.transform.position = new UnityEngine.Vector3( 12.6f, -12.3f, -42.9f );
		}
	}

	public virtual void ReBoot()
	{
		transform.position = new UnityEngine.Vector3( 40.8f, 2, -20.4f );
		UnityEngine.Vector3 eulerAngles;
		eulerAngles = new UnityEngine.Vector3( 0, 90, 0 );
		UnityEngine.Quaternion quaternion;
		quaternion = transform.rotation;
		quaternion.eulerAngles = eulerAngles;
		transform.rotation = quaternion;
		gameObject.animation.Play( "dash" );
		timer = 0;
	}
	
	/// <summary>
	/// Turns in proportion to how far the player is to the side: lx is the offset projected on the
	/// local right axis, (cos θ, −sin θ) in x,z for yaw θ. A player 2 units to the right gives lx 2
	/// and a 2.8 degree turn this frame; one dead ahead gives 0.
	/// </summary>
	public virtual void Look()
	{
		rad = transform.eulerAngles.y;
		if ( rad > 180 )
			rad-= 360;
		rad = rad / 180 * 3.1415925f;
		lx = ( px - mx ) * UnityEngine.Mathf.Cos( -rad ) + ( py - my ) * UnityEngine.Mathf.Sin( -rad );
		transform.Rotate( 0, lx *1.4f, 0 );
	}
	
	public virtual void Move_AI()
	{
		UnityEngine.Ray forward;
		forward = new UnityEngine.Ray( transform.position, transform.forward );
		UnityEngine.Ray left;
		left = new UnityEngine.Ray( transform.position, -transform.right + transform.forward*0.6f );
		UnityEngine.Ray right;
		right = new UnityEngine.Ray( transform.position, transform.right + transform.forward*0.6f );
		UnityEngine.RaycastHit hit;
		bool frnt;
		bool lft;
		bool rgt;
		// 1 << 9 limits these rays to physics layer 9, so other colliders are ignored.
		if ( UnityEngine.Physics.Raycast( forward, out hit, 1.44f, 1 << 9 ) )
			frnt = true;
		else
			frnt = false;
		if ( UnityEngine.Physics.Raycast( left, out hit, 1.6f, 1 << 9 ) )
			lft = true;
		else
			lft = false;
		if ( UnityEngine.Physics.Raycast( right, out hit, 1.6f, 1 << 9 ) )
			rgt = true;
		else
			rgt = false;
		UnityEngine.Debug.DrawRay( transform.position, transform.forward*1.44f );
		UnityEngine.Debug.DrawRay( transform.position, (-transform.right + transform.forward*0.6f)*1.6f );
		UnityEngine.Debug.DrawRay( transform.position, (transform.right + transform.forward*0.6f)*1.6f );
		if ( frnt )
		{
			if ( lft && !rgt )
			{
				Rot2 = 2.8f;
				transform.Rotate( 0, Rot2, 0 );
			}
		}
		if ( frnt )
		{
			if ( rgt && !lft )
			{
				Rot2 = -2.8f;
				transform.Rotate( 0, Rot2, 0 );
			}
		}
		if ( frnt && !lft && !rgt )
		{
			transform.Rotate( 0, Rot, 0 );
			cnt++;
		}
		if ( frnt && rgt && lft )
		{
			transform.Rotate( 0, Rot, 0 );
			cnt++;
		}
		// With the way ahead open, the last avoidance turn fades by 20% a frame, 2.8, 2.24, 1.79
		// and so on, and snaps to 0 once smaller than 0.01.
		if ( !frnt )
		{
			if ( Rot2 <= -0.01f || Rot2 >= 0.01f )
				Rot2 *= 0.8f;
			else
				Rot2 = 0;
			transform.Rotate( 0, Rot2, 0 );
		}
		if ( cnt >= 26 )
		{
			Rot *= -1;
			cnt = 0;
		}
	}
	
	public virtual bool CheckRayHit()
	{
		UnityEngine.Ray ray;
		ray = new UnityEngine.Ray( transform.position, target.transform.position - transform.position );
		float len;
		len = UnityEngine.Mathf.Sqrt( ( px - mx ) * ( px - mx ) + ( py - my ) * ( py - my ) );
		// Within 1.37 horizontally and under 0.8 apart in height counts as contact; the square
		// root of a square is the absolute height difference.
		if ( len <= 1.37f && UnityEngine.Mathf.Sqrt( ( target.transform.position.y - transform.position.y ) * ( target.transform.position.y - transform.position.y ) ) < 0.8f )
			UnityEngine.Application.LoadLevel( "GameOver" );
		UnityEngine.RaycastHit hit;
		bool hitFind;
		if ( !UnityEngine.Physics.Raycast( ray, out hit, len ) )
			return false;
		float gap;
		// A hit within 0.6 of the player's distance counts as reaching them: len 5 with a hit 4.6
		// away gives gap 0.4 and false, while a hit 3 away gives gap 2 and true.
		gap = len - UnityEngine.Mathf.Sqrt( ( mx - hit.point.x ) * ( mx - hit.point.x ) + ( my - hit.point.z ) * ( my - hit.point.z ) );
		if ( gap >= 0.6f )
			hitFind = true;
		else
			hitFind = false;
		return hitFind;
	}

	public virtual void Main(){}
}
