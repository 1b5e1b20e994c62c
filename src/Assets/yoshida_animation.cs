/*
 * Plays the character's sounds: looping SE_locker at start, looping SE_walk1 on Walk, and SE_open
 * once on Open.
 */
using UnityEngine;

[ System.Serializable ]
public class yoshida_animation : MonoBehaviour {
	
	public AudioClip SE_locker,SE_walk1,SE_open;
	
	public void Start ()
	{
		audio.clip = SE_locker;
		audio.loop = true;
	}
	
	public void Walk () {
		audio.loop = true;
		audio.clip = SE_walk1;
		audio.Play();
	}
	
	
	public void Open () {
		audio.PlayOneShot( SE_open );
	}
	
	
    public void Main () {}
}
