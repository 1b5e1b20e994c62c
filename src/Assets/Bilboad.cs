/*
 * Turns this object each frame to face the object named PlayerCam.
 */
using UnityEngine;

[System.Serializable]
public class Bilboad : MonoBehaviour {

	public GameObject cam; 
	
	
	public virtual void Start () {
		cam = GameObject.Find("PlayerCam") ;
	}
	
	public virtual void Update () {
			transform.LookAt(cam.transform.position);
	}
}
