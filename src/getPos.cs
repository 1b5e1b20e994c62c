/// <summary>
/// Plays the ending sequence. Update moves this object through fourteen stored poses, one leg per
/// timeList duration, pausing at six stops (mode 100) while OnGUI shows a cast caption. In mode 1
/// it scrolls the staff lines upward for 47 seconds, fades the audio and loads the title level. Num
/// is the pose index in mode 0 and the scroll's pixel offset in mode 1. Pressing G while Num
/// exceeds 3 jumps to the title.
/// </summary>
[System.Serializable]
public class getPos : UnityEngine.MonoBehaviour
{
	public int SH;
	public int SW;
	public UnityEngine.GUIStyle moji;
	public float Num;
	public int CastNum;
	public float Mtimer;
	public float timer;
	public int mode;
	public float pauseTime;
	public bool skip;
	public UnityEngine.Vector3[] posList;
	public UnityEngine.Quaternion[] rotList;
	public float[] timeList;
	public string[] castList;
	public string[] telopList;
	public UnityEngine.Texture skipTex;

	public virtual void Start()
	{
		posList = new UnityEngine.Vector3[14];
		rotList = new UnityEngine.Quaternion[14];
		timeList = new float[14];
		castList = new string[6];
		telopList = new string[11];
		SH = UnityEngine.Screen.height;
		SW = UnityEngine.Screen.width;
		// Font sizes follow screen width: with SW 1280 this is 32, the heading size set later is
		// 160 and the caption size is 40.
		moji.fontSize = SW/40;
		moji.normal.textColor = UnityEngine.Color.red;
		posList[0] = new UnityEngine.Vector3( -2.4f, -5.4f, 0.6f );
		posList[1] = new UnityEngine.Vector3( -2.7f, -1.5f, 1.1f );
		posList[2] = new UnityEngine.Vector3( 4.8f, -5.7f, -0.1f );
		posList[3] = new UnityEngine.Vector3( 4.8f, 0.2f, 0.3f );
		posList[4] = new UnityEngine.Vector3( 11.1f, 0.2f, -3.1f );
		posList[5] = new UnityEngine.Vector3( 12.1f, 0.3f, -9.8f );
		posList[6] = new UnityEngine.Vector3( 15.7f, 0.3f, -8f );
		posList[7] = new UnityEngine.Vector3( 18.7f, -3.1f, -11.1f );
		posList[8] = new UnityEngine.Vector3( 22.8f, -3.1f, -14f );
		posList[9] = new UnityEngine.Vector3( 27.3f, 0.2f, -20.3f );
		posList[10] = new UnityEngine.Vector3( 19.5f, -0.1f, -19.9f );
		posList[11] = new UnityEngine.Vector3( 19.5f, -0.1f, -19.9f );
		posList[12] = new UnityEngine.Vector3( 19.52f, 0, -19.89f );
		posList[13] = new UnityEngine.Vector3( 21.1f, 0, -20f );
		rotList[0] = new UnityEngine.Quaternion( 0, -0.3f, 0, 0.9f );
		rotList[1] = new UnityEngine.Quaternion( 0, -0.3f, 0, 0.9f );
		rotList[2] = new UnityEngine.Quaternion( 0, 0.1f, 0, 1f );
		rotList[3] = new UnityEngine.Quaternion( 0.1f, 0.1f, 0, 1f );
		rotList[4] = new UnityEngine.Quaternion( 0.1f, 0.1f, 0, 1f );
		rotList[5] = new UnityEngine.Quaternion( 0, 0.2f, 0, 1f );
		rotList[6] = new UnityEngine.Quaternion( -0.1f, 0.2f, 0, 1f );
		rotList[7] = new UnityEngine.Quaternion( -0.1f, 0.5f, -0.1f, 0.8f );
		rotList[8] = new UnityEngine.Quaternion( 0.1f, 0, 0.1f, 1f );
		rotList[9] = new UnityEngine.Quaternion( -0.2f, 0.6f, -0.1f, 0.8f );
		rotList[10] = new UnityEngine.Quaternion( 0, 0.6f, 0, 0.8f );
		rotList[11] = new UnityEngine.Quaternion( 0, 1, 0, 0 );
		rotList[12] = new UnityEngine.Quaternion( -0.7f, 0.7f, 0, 0 );
		rotList[13] = new UnityEngine.Quaternion( -0.7f, 0.7f, 0, 0 );
		timeList[0] = 2;
		timeList[1] = 3;
		timeList[2] = 3;
		timeList[3] = 2;
		timeList[4] = 2;
		timeList[5] = 2;
		timeList[6] = 2;
		timeList[7] = 3;
		timeList[8] = 2;
		timeList[9] = 3;
		timeList[10] = 1;
		timeList[11] = 0.8f;
		timeList[12] = 2;
		timeList[13] = 2;
		castList[0] = "CAST";
		castList[1] = "Stalker : 森本達也";
		castList[2] = "Stranger : 青木カイ";
		castList[3] = "Yoshida : 小川美咲";
		castList[4] = "UMA : 未知の生命体";
		castList[5] = "Yoshie : 石井陽子";
		telopList[0] = "Planning : Renvavo";
		telopList[1] = "Graphic : Renvavo";
		telopList[2] = "3DCG modeling : Renvavo";
		telopList[3] = "3DCG design : Renvavo";
		telopList[4] = "sound : Renvavo";
		telopList[5] = "yoshie BGM : MusMus http://musmus.man.jp/";
		telopList[6] = "endroll BGM : from http://dova-s.jp/";
		telopList[7] = "programming : Renvavo";
		telopList[8] = "Other work : Unity";
		telopList[9] = "Thank you for playing!!";
		telopList[10] = "copylight(c)2014 Renvavo inc. All RightsReserved.";
	
		transform.position = posList[0];
	}

	public virtual void Update()
	{
		if ( mode == 0 )
		{
			timer += UnityEngine.Time.deltaTime;
			if ( Num == 0 )
			{
				if ( timer >= timeList[0] )
				{
					Num += 1;
					timer = 0;
					moji.fontSize = SW/8;
				}
			}
			if ( Num > 0 )
			{
				// A leg ends when its duration passes: Num advances and the object snaps to the
				// finished leg's end pose, cancelling drift from the per-frame steps.
				if ( timer >= timeList[( int )Num] )
				{
					Num += 1;
					timer = 0;
					transform.position = posList[( int )Num - 1];
					transform.rotation = rotList[( int )Num - 1];
					if ( Num == 3 )
						moji.fontSize = SW/32;
					// These six stops pause for pauseTime seconds with a caption. CastNum rises
					// only from the second pause on, so the first pause shows castList[0] and the
					// sixth castList[5].
					if ( Num == 2 || Num == 4 || Num == 6 || Num == 8 || Num == 10 || Num == 13 )
					{
						mode = 100;
						transform.position = posList[( int )Num - 1];
						transform.rotation = rotList[( int )Num - 1];
						if ( Num > 2 )
							CastNum++;
						return;
					}
					// Returning here matters: with Num 14 the interpolation below would index past
					// the 14-entry arrays.
					if ( Num == 14 )
					{
						mode = 1;
						// Num becomes the y pixel position of the first credit line, starting at
						// the screen's bottom edge.
						Num = SH;
						CastNum = 0;
						timer = 0;
						return;
					}
				}
				SetPositionSlerp( posList[( int )Num], timeList[( int )Num] );
				SetRotationSlerp( rotList[( int )Num], timeList[( int )Num] );
			}
		}
		if ( mode == 1 )
		{
			timer += UnityEngine.Time.deltaTime;
			if ( timer < 47 )
				Num -= SH/20*UnityEngine.Time.deltaTime;
			else
			{
				// Fades 0.1 a second from 47 to 55 seconds, 0.8 in all, then loads the title
				// level.
				if ( audio.volume != 0 )
					audio.volume = audio.volume - 0.1f*UnityEngine.Time.deltaTime;
				if ( timer >= 55 )
				{
					UnityEngine.Application.LoadLevel( "title" );
					return;
				}
			}
		}
		if ( mode == 100 )
		{
			Mtimer += UnityEngine.Time.deltaTime;
			// timer does not advance during the pause, so the next leg starts from zero
			// afterwards.
			if ( Mtimer >= pauseTime )
			{
				mode = 0;
				Mtimer = 0;
			}
		}
		if ( Num > 3 )
		{
			skip = true;
			if ( UnityEngine.Input.GetKeyDown( UnityEngine.KeyCode.G ) )
				UnityEngine.Application.LoadLevel( "title" );
		}
	}

	/// <summary>
	/// Moves linearly from posList[Num-1] toward to, a deltaTime/time share of the full leg per
	/// frame, so the whole leg is covered in time seconds: x from −2.7 to 4.8 over 3 seconds moves
	/// 2.5 units a second.
	/// </summary>
	public virtual void SetPositionSlerp( UnityEngine.Vector3 to, float time )
	{
		UnityEngine.Vector3 position;
		position = transform.position;
		position.x = transform.position.x - ( posList[( int )( Num - 1 )].x - to.x )*( UnityEngine.Time.deltaTime/time );
		transform.position = position;
		position = transform.position;
		position.y = transform.position.y - ( posList[( int )( Num - 1 )].y - to.y )*( UnityEngine.Time.deltaTime/time );
		transform.position = position;
		position = transform.position;
		position.z = transform.position.z - ( posList[( int )( Num - 1 )].z - to.z )*( UnityEngine.Time.deltaTime/time );
		transform.position = position;
	}

	/// <summary>
	/// Steps each quaternion component linearly in the same way from rotList[Num-1] toward to.
	/// </summary>
	public virtual void SetRotationSlerp( UnityEngine.Quaternion to, float time )
	{
		transform.rotation = new UnityEngine.Quaternion( transform.rotation.x + ( to.x - rotList[( int )( Num - 1 )].x )*( UnityEngine.Time.deltaTime/time ), transform.rotation.y + ( to.y - rotList[( int )( Num - 1 )].y )*( UnityEngine.Time.deltaTime/time ), transform.rotation.z + ( to.z - rotList[( int )( Num - 1 )].z )*( UnityEngine.Time.deltaTime/time ), transform.rotation.w + ( to.w - rotList[( int )( Num - 1 )].w )*( UnityEngine.Time.deltaTime/time ) );
	}

	public virtual void OnGUI()
	{
		if ( mode == 100 )
			UnityEngine.GUI.Label( new UnityEngine.Rect( SW/2 - 400, SH/2, 800, 80 ), castList[CastNum], moji );
		if ( mode == 1 )
		{
			for ( int i = 0; i < 11; i++ )
			{
				// Lines sit SW/10 pixels apart in an 800-pixel box centred on the screen width.
				UnityEngine.GUI.Label( new UnityEngine.Rect( SW/2 - 400, Num + i*( SW/10 ), 800, 80 ), telopList[i], moji );
			}
		}
		// The skip image fills the bottom-right corner, a quarter of the screen width wide and an
		// eighth of it tall; skip is never cleared once set.
		if ( skip )
			UnityEngine.GUI.DrawTexture( new UnityEngine.Rect( SW - SW/4, SH - SW/8, SW/4, SW/8 ), skipTex );
	}

	public virtual void Main(){}
}
