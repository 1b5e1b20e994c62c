/*
 * Makes a smoke puff that rises, drifts, widens and faces the camera, then destroys itself after
 * LIMIT seconds.
 */
using UnityEngine;

[ System.Serializable ]
public class smoke : MonoBehaviour {
	
	
	
	public float time;
	public float X;
	public float Y;
	public int LIMIT;
	
	public Vector3 camPos;
	
	// Use this for initialization
	public void Start () {
		time = 0;
		
		// The drift is picked once and scaled by the deltaTime of the first frame, then added
		// unscaled every frame.
		X = Random.Range(-0.04f,0.04f)*Time.deltaTime;
		Y = Random.Range(-0.04f,0.04f)*Time.deltaTime;
		
		Camera cam = Camera.main;
		camPos = cam.transform.position;
		
	}
	
	// Update is called once per frame
	public void Update () {
		time+=Time.deltaTime;
		
		this.transform.position = new Vector3 (
			this.transform.position.x + X,
			this.transform.position.y + 0.2f*Time.deltaTime,
			this.transform.position.z + Y );
		
		// Sqrt(X*X) is the size of the drift, so puffs that drift faster widen faster.
		this.transform.localScale = new Vector3 (
			this.transform.localScale.x + Mathf.Sqrt( X*X )*256,
			this.transform.localScale.y + Mathf.Sqrt( Y*Y )*256,
			this.transform.localScale.z );
		
		this.transform.LookAt( camPos );
		
		
		// The camera position was captured in Start, so the puff keeps facing where the camera was
		// when it appeared.
		if( time >= LIMIT ) Destroy( this.gameObject );
	}
	
	
    public void Main () { }
}
