using UnityEngine;

[ System.Serializable ]
public class smokeJene : MonoBehaviour {
	
	public GameObject smoke;
	public float cnt;
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		// Spawns one puff every 0.2 s. Resetting to 0 discards the overshoot of the frame that
		// crossed it.
		if( cnt<0.2f){
			cnt += Time.deltaTime;
			
			if( cnt>=0.2f ){
				Instantiate( smoke,transform.position,Quaternion.identity );
				cnt = 0;
			}
		}
	}
	
	
    public void Main () { }
}
