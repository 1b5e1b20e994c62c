/*
 * Runs one ride of a motorbike along a track. On() starts the ride: it resets the wheel and body
 * heights, turns on gravity for both wheel objects, enables the front wheel's ray_hit and the bike
 * camera, and starts the audio. While flag is set, FixedUpdate moves both wheel objects to points
 * ahead of and behind the body, and the body takes its height and pitch from theirs. It also
 * accelerates, adds the slope effect, steers with A and D, banks the body and reacts to the front
 * wheel's ray flags. Update ends the ride on a fall, on crossing the finish or after a fast crash,
 * and plays a timed ending before loading a scene.
 */
using UnityEngine;

[ System.Serializable ]
public class motorBike : MonoBehaviour {
	
	public GUIStyle moji;
	
	/// <summary>
	/// Screen size read once in Start; it sets the font size and the size of the instruction label.
	/// </summary>
	public int SW,SH;
	/// <summary>
	/// True from On() until a fall, the finish or a crash at speed 6 or more; FixedUpdate, the
	/// checks at the top of Update and the label run only while it is set.
	/// </summary>
	public bool flag;
	public bool gameOver;
	public bool clear;
	
	public Vector3 wheel_distF;	//前輪の位置
	public Vector3 wheel_distB;
	public GameObject front;	//前輪
	public GameObject back;
	public GameObject mater;
	public GameObject cam;
	
	public AudioSource audioComp;
	public AudioClip SE_hit,Music_end;
	
	//速度変数,レイキャスト時のbool
	public float speed;
	public float rot_speed;
	public bool hitF;
	/// <summary>
	/// The ray_hit on the front wheel, cached in Start; its hitF, hitR and hitL flags stop
	/// acceleration, limit steering and push the bike away from walls.
	/// </summary>
	public ray_hit otherF;
	
	public GameObject lamp;
	public GameObject spotLight;
	
	/// <summary>
	/// Crash sequence state: 0 while the slow-down plays, 1 loads the GameOver scene.
	/// </summary>
	public int mode;
	/// <summary>
	/// Counts crash seconds, or holds the Time.time at which the finish was crossed.
	/// </summary>
	public float timer;
	
	public void Start(){
		otherF = front.GetComponent( typeof(ray_hit) ) as ray_hit;
		
		cam = GameObject.Find( "bike_cam" );
		
		rot_speed = 0;
		
		audioComp = this.gameObject.GetComponent( typeof(AudioSource) ) as AudioSource;
		mode = 0;
		
		SW = Screen.width;
		SH = Screen.height;
		
		// Font scales with width, e.g. a 960-pixel screen gives size 20.
		moji.fontSize = SW/48;
	}
	

	public void Update() {
		if( flag ){
		
			//落ちた
			if( transform.position.y < -4 ){
				// Dropping below y -4 loads GameOver at once, with no slow-down sequence.
				flag = false;
				Application.LoadLevel( "GameOver" );
			}
			
			//クリア
			if( transform.position.z > 188 ){
				// Clearing flag stops FixedUpdate, so the bike halts where it crossed z 188.
				flag = false;
				clear = true;
				
				timer = Time.time;
			}
		
		//ゲームオーバー
		}
		else{
			if( gameOver ){
				if( mode == 0 ){
					spotLight.light.enabled = false;
					// The crash sequence lasts 4 seconds, after which mode 1 loads the scene on
					// the next frame.
					timer += Time.deltaTime;
					if( timer >= 4.0f ){
						mode = 1;
						return;
					}
				
					//徐々に減速していく演出
					speed -= speed*( Time.deltaTime/4.0f );
					// Like speed on the line above, the pitch loses dt/4 of itself each frame, so
					// both fade smoothly; the lamp brightness then follows speed.
					audio.pitch -= audio.pitch*(Time.deltaTime/4.0f );
					
					mater.transform.Rotate( 0,0,-0.4f );
					lamp.light.intensity = speed;
				}
			
				if( mode == 1 ) Application.LoadLevel( "GameOver" );
			}
			
			//クリアの時
			if(clear){
				//カメラを上に
				cam.transform.Rotate( -Time.deltaTime*8, 0, 0 );
					
				// During the 6 seconds after crossing, the camera pitches up at 8 degrees per
				// second.
				if( 6 <= Time.time - timer ){
					Application.LoadLevel( "clear" );
				}
			}
		}
	}
	
	
	public void FixedUpdate() {
		if( flag ){
			//レイキャストのポジション
	
	
			wheel_distF = this.transform.TransformPoint(new Vector3(0,0,1.6f));
			// Wheel targets are body-local points 1.6 ahead and 1.2 behind, turned into world
			// space. The wheels take their x, z and yaw but keep their own y, which their physics
			// settles on the ground.
			wheel_distB = this.transform.TransformPoint(new Vector3(0,0,-1.2f));
			
			
			//単純なタイヤ座標の移動,まずは送りたい所を送り,その後位置補正?/////////////////////
			
			front.transform.position = new Vector3(wheel_distF.x,
				front.transform.position.y,
				wheel_distF.z);
			
			back.transform.position = new Vector3(wheel_distB.x,
				back.transform.position.y,
				wheel_distB.z);
			
			front.transform.eulerAngles = new Vector3(
				front.transform.eulerAngles.x,
				this.transform.eulerAngles.y,
				front.transform.eulerAngles.z);
				
			back.transform.eulerAngles = new Vector3(
				back.transform.eulerAngles.x,
				this.transform.eulerAngles.y,
				back.transform.eulerAngles.z);
				
			Vector3 vec3;
			
			// The body height is the midpoint of the two wheel heights.
			vec3 = new Vector3( 
				this.transform.position.x,
				(front.transform.position.y+back.transform.position.y)/2,
				this.transform.position.z );
			
			this.transform.position = vec3;
			
			//////////////////////////////////////////////////////////////
			//こっから下に回転系がまとまっているだろうし,そこを重点的に上に対してのオフセットかけよう
			
			float C,A,B;	//C:求めたい角度,A:底辺,B:高さ
			
			// B is back height minus front height over a fixed base A. If the front is 0.5 higher,
			// B is -0.5 and atan(-0.5/1.924) is about -14.6 degrees, which lifts the nose.
			B = back.transform.position.y - front.transform.position.y;
			A = 1.924f;//もともとの機体の長さにあわせてある
				
			C = Mathf.Atan( B/A );
			
			
			float now;
			// Radians to degrees, used as the x angle; yaw and bank are kept.
			now = C * 180/Mathf.PI;
			
			this.transform.eulerAngles = new Vector3(
				now,
				this.transform.eulerAngles.y,
				this.transform.eulerAngles.z );
		
			//////////////////////////////////////////////////////////////
	
			//速度制限(最高速度,最低速度)
			if( otherF.hitF == false ){
			// Adds 0.04 per step until speed reaches 10, but only while nothing is ahead of the
			// front wheel.
			if( speed < 10 ){
				speed += 0.04f;
			}}
			// B is positive when the back is higher, i.e. downhill, so speed rises going down and
			// falls going up.
			speed += B*0.02f;		//坂による速度変化
			
			// The slope also adds B*2 to the distance moved, e.g. speed 8 and B 0.5 move 9 units
			// per second.
			this.transform.Translate( 0,0,( speed+B*2 ) * Time.deltaTime );
			
			
			//曲がる動作//////////////////////////////////////
			
			//左
			if(Input.GetKey( KeyCode.A )) if( otherF.hitL == false)if( rot_speed>-1.2f ){
				// A and D change the turn rate in 0.05 steps. A key stops adding once the rate
				// passes 1.2 either way, and does nothing while the ray on that side hits.
				rot_speed-=0.05f;
				}
			
			//右
			if(Input.GetKey( KeyCode.D )) if( otherF.hitR == false)if( rot_speed<1.2f ){
				rot_speed+=0.05f;
			}
			
			if(Input.GetKey( KeyCode.A )==false && Input.GetKey( KeyCode.D )==false){
				// With neither key held the turn rate shrinks 20 percent per step, e.g. 1.2, 0.96,
				// 0.77.
				rot_speed*=0.8f;
			}
			
			
			// Engine pitch runs from 0.5 at rest to 1.2 at speed 10.
			audioComp.pitch = 0.5f + ( speed/10*0.7f );
			
			
			// Meter needle angle is 13 plus 15 per unit of speed, 163 at speed 10.
			mater.transform.localEulerAngles = new Vector3( 309.8f,270,13+(speed/10*150));
			
			//曲がる動作//////////////////////////////////////
			this.transform.Rotate( 0, rot_speed ,0 );
			
			//傾き
			
			float tnkn;
			// The bank is four times the turn rate with the opposite sign, about 4.8 degrees at
			// most.
			tnkn = - rot_speed*4;
			
			this.transform.eulerAngles = new Vector3( 
				this.transform.eulerAngles.x, this.transform.eulerAngles.y, tnkn );
			
			
			//障害物に当たったら
			
			if( otherF.hitF == true ){
				// A front hit at speed 6 or more ends the ride; below that the bike only stops
				// dead.
				if( speed >= 6.0f ){
					flag = false;
					gameOver = true;
					audio.PlayOneShot( SE_hit );
					
					// Speed takes the lamp's current brightness, so the slow-down in Update starts
					// from that level and dims the lamp with it.
					speed = lamp.light.intensity;
				}
				else speed = 0;
			}
			
			
			// Side hits turn the bike 0.8 degrees away each step.
			if( otherF.hitR == true ){
				this.transform.Rotate( 0, -0.8f ,0 );
			}
			
			if( otherF.hitL == true ){
				this.transform.Rotate( 0, 0.8f ,0 );
			}
		}
	}
	
	//スタートさせる命令
	public void On () {
		
		flag = true;
		lamp.light.enabled = true;
		spotLight.light.enabled = true;
		
		// Wheels and body get fixed starting heights before gravity is switched on for the wheels.
		front.transform.position = new Vector3( 
			front.transform.position.x,
			0.51f,
			front.transform.position.z );
		
		back.transform.position = new Vector3( 
			back.transform.position.x,
			0.51f,
			back.transform.position.z );
		
		this.transform.position = new Vector3(
			this.transform.position.x,
			0.43f,
			this.transform.position.z );
		
		front.rigidbody.useGravity = true;
		back.rigidbody.useGravity = true;
		
		ray_hit rh = front.GetComponent( typeof(ray_hit) ) as ray_hit;
		// The front wheel's ray checks start only when the ride starts.
		rh.enabled = true;
		
		GameObject cam = GameObject.Find( "bike_cam" );
		cam.camera.enabled = true;
		
		//音の再生
		audio.Play();
	}
	
	
	public void OnGUI(){
		if( flag ){
		// Instructions stay on screen only while the ride is running.
		GUI.Label ( new Rect( SW/80, SW/80, SW, SH/10),
			"AキーとDキーで操作 トンネルを抜け脱出せよ！　 MOVE - Akey and Dkey. Go to tunnel to escape!!", moji );
		}
	
	}
	
	public void Main () { }
}
