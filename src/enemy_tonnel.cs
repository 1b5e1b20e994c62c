/// <summary>
/// Runs a second chasing enemy that uses the same sight and steering scheme as the dog enemy with
/// different numbers. On() plays a find animation at a spawn point and sets t_flag; five seconds
/// later flag starts the looping walk. While the player is out of sight, Move_AI follows walls and
/// StayCheck watches for lack of progress, handing control through RMflag to RandomMove's timed
/// sway. After 180 seconds of chase the enemy reports to the player and destroys itself.
/// </summary>
[System.Serializable]
public class enemy_tonnel : UnityEngine.MonoBehaviour
{
	public bool flag;
	public float time;
	public bool t_flag;
	public UnityEngine.GameObject target;
	public float speed;
	public int cnt;
	public float Rot;
	public float timer;
	public bool RMflag;
	public int CNT;
	UnityEngine.Vector3 moveDirection;
	float RMtimer;
	float RMtime;
	float rad;
	float lx;
	float px;
	float py;
	float mx;
	float my;
	UnityEngine.Vector3 oldPos;
	public UnityEngine.AudioClip voice;
	public UnityEngine.AudioClip SE;


	public enemy_tonnel()
	{
		Rot = 2.3f;
		moveDirection = UnityEngine.Vector3.zero;
		oldPos = UnityEngine.Vector3.zero;
	}

	public virtual void Start()
	{
		target = UnityEngine.GameObject.FindGameObjectWithTag( "Player" );
		this.gameObject.audio.clip = voice;
		audio.loop = true;
		RMtime = UnityEngine.Random.Range( 3f, 8.4f );
		CNT = 46;
	}

	public virtual void Update()
	{
		if ( !playerControl.pause )
		{
			if ( flag )
				timer += UnityEngine.Time.deltaTime;
			// timer grows only while flag is set, so this counts chase time; Destroy waits for the
			// end of the frame.
			if ( timer >= 180 )
			{
				target.SendMessage( "CheckEnemyFlag", "tonnel" );
				UnityEngine.Object.Destroy( gameObject );
			}
			// Five-second intro between On() and the chase; voice, set as a looping clip in Start,
			// begins here.
			if ( t_flag )
			{
				time += UnityEngine.Time.deltaTime;
				if ( time >= 5f )
				{
					t_flag = false;
					time = 0;
					flag = true;
					this.gameObject.audio.Play();
					animation.wrapMode = UnityEngine.WrapMode.Loop;
					animation.Play( "enemy_tonnel_walk" );
				}
			}
			if ( flag )
			{
				px = target.transform.position.x;
				py = target.transform.position.z;
				mx = transform.position.x;
				my = transform.position.z;
				UnityEngine.CharacterController controller;
				controller = ( UnityEngine.CharacterController )GetComponent( typeof( UnityEngine.CharacterController ) );
				if ( controller.isGrounded )
				{
					moveDirection = transform.TransformDirection( new UnityEngine.Vector3( 0, 0, 1 ) );
					moveDirection *= speed;
				}
				moveDirection.y -= 8 * UnityEngine.Time.deltaTime;
				if ( !CheckRayHit() )
				{
					Look();
					cnt = 0;
				}
				else
					if ( !RMflag )
				{
					// Blocked and not stuck: wall-follow and track progress. Once StayCheck sets
					// RMflag, RandomMove takes over until its time runs out.
					Move_AI();
					StayCheck();
				}
				else
					RandomMove();
				controller.Move( moveDirection * UnityEngine.Time.deltaTime );
			}
		}
	}

	public virtual void On()
	{
		if ( flag )
			flag = false;
		else
		{
			t_flag = true;
			this.gameObject.transform.position = new UnityEngine.Vector3( -45.7f, 1.74f, 84.4f );
			oldPos = new UnityEngine.Vector3( -45.7f, 1.74f, 84.4f );
			animation.Play( "enemy_tonnel_find" );
			audio.PlayOneShot( SE );
		}
	}
	
	/// <summary>
	/// Same side-offset steering as the dog enemy but with gain 1: a player 2 units to the right
	/// turns it 2 degrees this frame.
	/// </summary>
	public virtual void Look()
	{
		rad = transform.eulerAngles.y;
		if ( rad > 180 )
			rad-= 360;
		rad = rad / 180 * 3.1415925f;
		lx = ( px - mx ) * UnityEngine.Mathf.Cos( -rad ) + ( py - my ) * UnityEngine.Mathf.Sin( -rad );
		transform.Rotate( 0, lx, 0 );
	}
	
	public virtual void Move_AI()
	{
		UnityEngine.Ray forward;
		forward = new UnityEngine.Ray( transform.position, transform.forward );
		UnityEngine.Ray left;
		left = new UnityEngine.Ray( transform.position, -transform.right );
		UnityEngine.Ray right;
		right = new UnityEngine.Ray( transform.position, transform.right );
		UnityEngine.RaycastHit hit;
		bool frnt;
		bool lft;
		bool rgt;
		if ( UnityEngine.Physics.Raycast( forward, out hit, 1.4f, 1 << 9 ) )
			frnt = true;
		else
			frnt = false;
		if ( UnityEngine.Physics.Raycast( left, out hit, 1.2f, 1 << 9 ) )
			lft = true;
		else
			lft = false;
		if ( UnityEngine.Physics.Raycast( right, out hit, 1.2f, 1 << 9 ) )
			rgt = true;
		else
			rgt = false;
		if ( frnt )
		{
			if ( lft && !rgt )
				transform.Rotate( 0, 2.2f, 0 );
		}
		if ( frnt )
		{
			if ( rgt && !lft )
				transform.Rotate( 0, -2.2f, 0 );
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
		// After CNT blocked-front frames Rot reverses, and the next threshold is drawn from 36 to
		// 79, since the int Range excludes its maximum.
		if ( cnt >= CNT )
		{
			Rot *= -1;
			cnt = 0;
			CNT = UnityEngine.Random.Range( 36, 80 );
		}
	}

	/// <summary>
	/// Sways by Rot and −Rot in fixed bands (0–1, 1–2.4, 2.4–4, 4–6, 6–7.2, then beyond) while
	/// Update keeps moving forward, until RMtime, drawn from 3 to 8.4 seconds, passes; a 3-second
	/// run ends in the third band.
	/// </summary>
	public virtual void RandomMove()
	{
		RMtimer += UnityEngine.Time.deltaTime;
		if ( RMtimer >= RMtime )
		{
			RMflag = false;
			RMtimer = 0;
			RMtime = UnityEngine.Random.Range( 3f, 8.4f );
		}
		else
		{
			if ( RMtimer > 0 && RMtimer < 1f )
				transform.Rotate( 0, Rot, 0 );
			if ( RMtimer > 1f && RMtimer < 2.4f )
				transform.Rotate( 0, -Rot, 0 );
			if ( RMtimer > 2.4f && RMtimer < 4f )
				transform.Rotate( 0, Rot, 0 );
			if ( RMtimer > 4f && RMtimer < 6f )
				transform.Rotate( 0, -Rot, 0 );
			if ( RMtimer > 6f && RMtimer < 7.2f )
				transform.Rotate( 0, Rot, 0 );
			if ( RMtimer > 7.2f )
				transform.Rotate( 0, -Rot, 0 );
		}
	}
	
	public virtual bool CheckRayHit()
	{
		UnityEngine.Ray ray;
		ray = new UnityEngine.Ray( transform.position, target.transform.position - transform.position );
		float len;
		len = UnityEngine.Mathf.Sqrt( ( px - mx ) * ( px - mx ) + ( py - my ) * ( py - my ) );
		// On contact, returning false sends the rest of the frame into the clear-sight branch.
		if ( len <= 0.82f && UnityEngine.Mathf.Sqrt( ( target.transform.position.y - transform.position.y ) * ( target.transform.position.y - transform.position.y ) ) < 0.8f )
		{
			UnityEngine.Application.LoadLevel( "GameOver" );
			return false;
		}
		else
		{
			UnityEngine.RaycastHit hit;
			bool hitFind;
			if ( !UnityEngine.Physics.Raycast( ray, out hit, len ) )
				return false;
			float gap;
			gap = len - UnityEngine.Mathf.Sqrt( ( mx - hit.point.x ) * ( mx - hit.point.x ) + ( my - hit.point.z ) * ( my - hit.point.z ) );
			// Needs a 1-unit gap here: len 4 with a hit 3.2 away gives gap 0.8, so sight counts as
			// clear.
			if ( gap >= 1f )
				hitFind = true;
			else
				hitFind = false;
			return hitFind;
		}
	}

	/// <summary>
	/// RMtimer is shared: here it holds the Time.time of the last check, so checks run about once a
	/// second, and RandomMove reuses it as elapsed time. Both leave it at 0, which makes the next
	/// call check at once. Under 0.2 units of horizontal progress since oldPos counts as stuck.
	/// </summary>
	public virtual void StayCheck()
	{
		if ( UnityEngine.Time.time - RMtimer > 1f )
		{
			RMtimer = UnityEngine.Time.time;
			float moved;
			float x_p;
			x_p = oldPos.x;
			float y_p;
			y_p = oldPos.z;
			moved = UnityEngine.Mathf.Sqrt( ( mx - x_p ) * ( mx - x_p ) + ( my - y_p ) * ( my - y_p ) );
			if ( moved < 0.2f )
			{
				RMflag = true;
				RMtimer = 0;
			}
			else
				oldPos = transform.position;
		}
	}

	public virtual void Main(){}
}
