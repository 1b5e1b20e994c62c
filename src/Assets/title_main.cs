/*
 * Runs the title screen as a mode machine driven from Update and drawn in OnGUI. The menu buttons
 * slide in, animate while hovered, and load the stage, quit or open an extras window. The extras
 * window opens a viewer for 13 pictures, which shows a placeholder for pictures not unlocked in
 * PlayerPrefs. Fade moves between modes: it darkens a full-screen overlay and, once it is fully
 * dark, swaps the music and sets the new mode. After that, the target mode calls Fade again to
 * lighten the overlay.
 */
using UnityEngine;

[ System.Serializable ]
public class title_main : MonoBehaviour
{
	public GUIStyle moji2;
	public GUIStyle moji;
	/* タイマー、モード、GUIのポジション
	 * スクリーンのサイズ、フェード,入力についてのbool
	 * テクスチャ,各種効果音,BGM */
	float time;
	/// <summary>
	/// 0 slide-in, 1 menu, 3 extras window, 4 picture viewer, 8 fading into extras, 9 fading back
	/// to the title.
	/// </summary>
	int mode;
	float textPos;
	/// <summary>
	/// Vertical offsets into each button's sprite strip; each frame is 0.2 high.
	/// </summary>
	float texCoordStPos;
	float texCoordEnPos;
	float texCoordOmPos;
	public int mposX, mposY;
	public int SW,SH;
	/// <summary>
	/// fade is the alpha of the black overlay from 0 to 1; Lfade and Rfade are the arrow alphas, 1
	/// on hover and 0.5 otherwise.
	/// </summary>
	public float fade,Lfade,Rfade;
	public bool returnKey,enterKey;
	
	public Texture titleTex,faceTex,startTex,endTex,omakeTex,fadeTex,selectTex,buttonTex;
	public Texture Pictures;
	
	public AudioClip bgm,BGM_caffe;
	public AudioClip SE_enter,SE_return;
	
	/// <summary>
	/// One unlock flag per picture, index 0 to 12.
	/// </summary>
	public bool[] omakeFlag;
	public int selectNum=0;
	//各モードにおいてのアクション
	//モードについて
	//0 フェードイン

	//1 メイン

	//3 なにかを開く

	//4 写真を見ている

	//8 小ネタ

	public void Start () {
		SW = Screen.width;
		SH = Screen.height;
		
		string flags = PlayerPrefs.GetString( "OMAKE" );
		omakeFlag = new bool[13];
		// Each character '1' unlocks its index, so "101" unlocks 0 and 2. A shorter or empty
		// string leaves the rest locked.
		for( int i=0; i<13; i++ ) omakeFlag[i] = i < flags.Length && flags[i] == '1';
	}

	public void Update () {
	
		// Never changed, so comparing with it only tests whether a picture is unlocked.
		bool fbFlag=true;
		
		
		//Stage0の時
		if( mode==0 ){
			fade = 0;
			time += Time.deltaTime;
			// Buttons slide SW/8 over half a second, then snap to exactly SW/8 so they line up
			// with the hover areas.
			textPos += ( SW/8 )*(Time.deltaTime/0.5f);
			
			if(time >= 0.5f){
				time = 0;
				mode = 1;
				textPos = SW/8;
				gameObject.audio.Play();
			}	
		}
		
		
		//Stage1の時
		if(mode==1){
			mposX = (int)( Input.mousePosition.x );
			mposY = (int)( Screen.height - Input.mousePosition.y );
		
			//スタートにカーソルが合わさったら
			if( mposY > SH*0.7f && mposY < SH*0.7f + 40 && mposX > SW/8 && mposX < SW/8 + 200 ){
				time += Time.deltaTime;			
				// While hovered the strip steps 0, 0.2, 0.4, 0.6 every 0.1 seconds; away from it,
				// the strip shows the band at 0.8.
				if(texCoordStPos > 0.6f) texCoordStPos = 0;
				
				if( time >= 0.1f){
					texCoordStPos += 0.2f;
					time = 0;
				}
			
				if ( Input.GetMouseButtonDown( 0 )){
					time = 0;
					Application.LoadLevel("stage");
					return;
				}
			}
			else texCoordStPos = 0.8f;
			
			
			//エンドにカーソルが合わさったら
			if( mposY > SH*0.8f && mposY < SH*0.8f + 40 && mposX > SW/8 && mposX < SW/8 + 200 ){
				time += Time.deltaTime;			
				if(texCoordEnPos > 0.6f) texCoordEnPos = 0;
				
				if( time >= 0.1f){
					texCoordEnPos += 0.2f;
					time = 0;
				}
			
				if ( Input.GetMouseButtonDown( 0 )){
					time = 0;
					Application.Quit();
				}
			}
			else texCoordEnPos = 0.8f;
			
			
			//おまけにカーソルが合わさったら
			if( mposY > SH*0.9f && mposY < SH*0.9f + 40 && mposX > SW/8 && mposX < SW/8 + 200 ){
				time += Time.deltaTime;			
				// The extras strip runs in the other direction, from 0.6 down to 0.
				if(texCoordOmPos < 0) texCoordOmPos = 0.6f;
				
				if( time >= 0.1f){
					texCoordOmPos -= 0.2f;
					time = 0;
				}
			
				if ( Input.GetMouseButtonDown( 0 )){
					time = 0;
					// Mode 8 fades to dark with the second track, then becomes mode 3.
					mode = 8;
					return;
				}
			}
			else texCoordOmPos = 0.8f;
		}
		
		
		//ほかのウィンドウオープン時
		if(mode==3){
			// Already in mode 3, so Fade only lightens the overlay, from 1 to 0 over one second.
			Fade( 3, null );
			
			mposX = (int)( Input.mousePosition.x );
			mposY = (int)( Screen.height - Input.mousePosition.y );
		
			if( mposX < SW/6 && mposY < SH/20 ){
				returnKey = true;
				if( Input.GetMouseButtonDown( 0 )){
					// Mode 9 fades to dark and then returns to mode 0 with the title music; mode 0
					// clears the overlay.
					mode = 9;
					fade = 0;
					time = 0;
					textPos = 0;
					audio.PlayOneShot( SE_return );
				}
			}
			else returnKey = false;
			
			//ファイル写真を開くにカーソルが合わさったら
			if( mposY > SH*0.8f && mposY < SH*0.8f + SH/20 && mposX > SW/8 && mposX < SW/8 + SW/6 ){
				enterKey = true;
				if ( Input.GetMouseButtonDown( 0 )){
					mode = 4;	//写真
					moji.fontSize = SW/20;
					audio.PlayOneShot( SE_enter );
					fade = 0;
					
					
					//写真描写
					if( omakeFlag[selectNum] == fbFlag ){
						string PicPath ="texture/picture/"+(selectNum+1);
						Resources.UnloadAsset( Pictures );
						Pictures = Resources.Load( PicPath,typeof( Texture ) ) as Texture;
					}
					else{
						Resources.UnloadAsset( Pictures );
						Pictures = Resources.Load( "texture/non_picture", typeof( Texture ) ) as Texture;
					}
					
				}
			}
			else enterKey = false;
		}
		
		
		//写真を開いているとき
		if(mode==4){
			mposX = (int)( Input.mousePosition.x );
			mposY = (int)( Screen.height - Input.mousePosition.y );
		
			if( mposX < SW/6 && mposY < SH/20 ){
				returnKey = true;
				if( Input.GetMouseButtonDown( 0 )){
					mode = 3;
					fade = 0;
					audio.PlayOneShot( SE_enter );
				}
			}
			else returnKey = false;
			
			//左選択ボタンにカーソルが合わさったら
			if( mposX < SW/16 && mposY > SH/2-SH/8 && mposY < SH/2+SH/8 ){
				Lfade = 1.0f;
				if ( Input.GetMouseButtonDown( 0 )){
				audio.PlayOneShot( SE_enter );
					// Arrows wrap through 0 to 12 in both directions.
					if( selectNum==0 )selectNum=12;
					else selectNum--;
					
					if( omakeFlag[selectNum] == fbFlag ){
						string PicPath ="texture/picture/"+(selectNum+1);
						Resources.UnloadAsset( Pictures );
						Pictures = Resources.Load( PicPath,typeof( Texture ) ) as Texture;
					}
					else{
						Resources.UnloadAsset( Pictures );
						Pictures = Resources.Load( "texture/non_picture", typeof( Texture ) ) as Texture;
					}
				}
			}
			else Lfade = 0.5f;
		
			//右選択ボタンにカーソルが合わさったら
			if( mposX > SW - SW/16 && mposY > SH/2-SH/8 && mposY < SH/2+SH/8 ){
				Rfade = 1.0f;
				if ( Input.GetMouseButtonDown( 0 )){
				audio.PlayOneShot( SE_enter );
					if( selectNum==12 )selectNum=0;
					else selectNum++;
					
					if( omakeFlag[selectNum] == fbFlag ){
						string PicPath ="texture/picture/"+(selectNum+1);
						Resources.UnloadAsset( Pictures );
						Pictures = Resources.Load( PicPath,typeof( Texture ) ) as Texture;
					}
					else{
						Resources.UnloadAsset( Pictures );
						Pictures = Resources.Load( "texture/non_picture", typeof( Texture ) ) as Texture;
					}
				}
			}
			else Rfade = 0.5f;
		}
		
		//小ネタの時
		if( mode == 8 )Fade( 3, BGM_caffe );
		
		//開く画面にもどる
		if( mode == 9 )Fade( 0, bgm );
		
		// Runs last each frame, so the volume follows the overlay inversely whatever Fade set.
		audio.volume = 1-fade;
	}
	
	
	//GUI描写
	public void OnGUI () {
		
		// Mode 8 keeps the title visible under the darkening overlay.
		if( mode==0 || mode==1 || mode==8 ){
		GUI.DrawTexture( new Rect(0,0,SW,SH),titleTex );
		
		GUI.DrawTextureWithTexCoords( new Rect(textPos,SH*0.7f,200,40)
			,startTex,new Rect(0,texCoordStPos,1,0.2f) );
		
		GUI.DrawTextureWithTexCoords( new Rect(textPos,SH*0.8f,200,40)
			,endTex,new Rect(0,texCoordEnPos,1,0.2f) );
		
		GUI.DrawTextureWithTexCoords( new Rect(textPos,SH*0.9f,200,40)
			,omakeTex,new Rect(0,texCoordOmPos,1,0.2f) );
		}
		
		//ほかのウィンドウが開いたとき
		if(mode == 3){
			GUI.Label ( new Rect( SW*0.6f, SH*0.95f, SW/2, SH ),
			"music by http://dova-s.jp/", moji2 );
			
			//戻るにカーソルが合わさったら
			if(returnKey){
				GUI.DrawTexture( new Rect( 0,0,SW/6,SH/20),selectTex );
			}
			//ファイルを開くにカーソルが合わさったら
			if(enterKey){
				GUI.DrawTexture( new Rect( SW/8,SH*0.8f,SW/6,SH/20),selectTex );
			}
			
			GUI.Label ( new Rect( SW/80, 0, SW/8,SH/10 ),
			"return title", moji2 );	
			
			GUI.Label ( new Rect( SW/8,SH*0.8f,SW/6,SH/20 ),
			"OPEN FILE", moji2 );
		}
		
		
		
		if( mode==4 ){
			GUI.DrawTexture( new Rect(0,0,SW,SH),Pictures );
			// The label shows the zero-based index, while the picture path uses the index plus
			// one.
			GUI.Label ( 
				new Rect( SW/10, 0, SW/10,SH/20 ),
				 "No,"+selectNum, moji );	
			
			//戻るにカーソルが合わさったら
			if(returnKey){
				GUI.DrawTexture( new Rect(0,0,SW/10,SH/20),selectTex );
			}
			
			GUI.Label ( new Rect( SW/80, 0, SW/8,SH/10 ),
			"close", moji2 );	
			
			
			//左ボタン
			GUI.color = new Vector4( 1,1,1,Lfade );
			GUI.DrawTextureWithTexCoords(
				new Rect( 0, SH/2-SH/8, SW/16, SH/4 )
				,buttonTex,new Rect(0,0,0.5f,1) );
			
			//右ボタン
			GUI.color = new Vector4( 1,1,1,1);
			
			GUI.color = new Vector4( 1,1,1,Rfade );
			GUI.DrawTextureWithTexCoords(
				new Rect( SW-SW/16, SH/2-SH/8, SW/16, SH/4 )
				,buttonTex,new Rect(0.5f,0,0.5f,1) );
			
			GUI.color = new Vector4( 1,1,1,1);
			
		}	
		
		// Drawn last so the overlay covers every mode; the colour is reset afterwards.
		GUI.color = new Vector4( 0,0,0,fade );
		GUI.DrawTexture( new Rect( 0,0,SW,SH ),fadeTex );
		GUI.color = new Vector4( 0,0,0,1);
	}	
	
	
	/// <summary>
	/// Away from go, fade rises by deltaTime and reaches 1 after one second; at 1 it plays BGM and
	/// sets mode to go. Once in go, later calls lower fade back to 0.
	/// </summary>
	public void Fade ( int go, AudioClip BGM ){
		if( mode == go ){
			if( fade > 0 ){
				fade-=Time.deltaTime;
				audio.volume = fade;
				if( fade <= 0 ){
					fade = 0;
				}
			}
		}
		else{
			if( fade < 1.0f ){
				
				fade+=Time.deltaTime;
				audio.volume = 1-fade;
			
				if( fade >= 1.0f ){
					fade = 1.0f;
					audio.clip = BGM;
					audio.Play();
					mode = go;
				}
			}
		}
	}
	
	
	public void Main () { }
}
