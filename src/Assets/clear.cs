/*
 * Shows credit lines one at a time over a background image, advancing every 4 seconds while
 * playing a clip, then quits.
 */
using UnityEngine;

[System.Serializable]
public class clear : MonoBehaviour {

	public GUIStyle  moji;
	 
	public float time;
	public Texture BG;
	public AudioClip sound;

	public string[] text;
	public int cnt;


	public virtual void Start () {
		text=new string[9];
text[0]="企画　：　Renvavo";
text[1]="3DCG : Renvavo";
text[2]="グラフィック : Renvavo";
text[3]="JavaScript : Renvavo";
text[4]="録音＆編集 : Renvavo";
text[5]="効果音　提供　：　On-Jin～音人～　http://www.on-jin.com";
text[6]="音楽　提供 : MusMus  http://www.musmus.main.jp";
text[7]="copyright(c)2014 Moonfield inc.All RightsReserved. ";
text[8]="THE END";

		cnt=0;
		time=0;
		audio.clip=sound;
		audio.Play();
	}
	
	public virtual void Update () {
		time+=Time.deltaTime;
		if(time>=4){
			if(cnt<8){
			cnt++;
			time=0;
			}
			// Reached only once cnt is 8, because earlier passes reset time; the application quits
			// 8 seconds after the last line appears.
			if(time>=8)   Application.Quit();
		}
	}


	public virtual void OnGUI ()   {
		// The background is drawn in a fixed 1024 by 768 rectangle whatever the screen size.
		GUI.DrawTexture(new Rect(0,0,1024,768),BG);

		GUI.Label(new Rect(300, 680, 500,40), text[cnt],moji);
	}
}
