/*
 * Handles opening a trigger object. In program mode Open sends On to an and, with prog_destroy,
 * may send OpenExit to the player and removes itself. Otherwise it plays an's animation, reports
 * an's name to the player through DoorCheck, optionally wakes the enemy, then removes itself.
 */
using UnityEngine;

[System.Serializable]
public class door : MonoBehaviour {
 
 
 public GameObject an;
 public GameObject Player;
 public GameObject enemy;
 
 public bool flag=false;
 public bool program=false;
 public bool openExit=false;
 public bool prog_destroy=false;
 
 public virtual void Start () {
  	Player=GameObject.FindGameObjectWithTag("Player");
}
 
 public virtual void Open(){

	 if(program){
	 	an.SendMessage("On");
	 	// Without prog_destroy the object stays, so a later Open sends On again.
	 	if(prog_destroy){
	 		if(openExit)	Player.SendMessage("OpenExit");
	 		Object.Destroy(this.gameObject);
		 
	 		}
	 }
	 else{
			an.gameObject.animation.Play();
			Player.gameObject.SendMessage("DoorCheck",an.name);
			if(flag) enemy.SendMessage("On",true);
			Object.Destroy(this.gameObject);
		}
  }
 
 
}
