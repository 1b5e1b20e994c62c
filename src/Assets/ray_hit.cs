/*
 * Each physics step while flag is set, casts three rays from this object: forward 0.7 units and
 * right and left 0.4 units. Each result is stored as a bool, and the bike reads these bools.
 */
using UnityEngine;

[ System.Serializable ]
public class ray_hit : MonoBehaviour {
	
	public bool hitF;
	public bool hitR;
	public bool hitL;
	
	public bool flag;
	
	public Ray ray_f;
	public Ray ray_r;
	public Ray ray_l;
	public RaycastHit hit;
	public RaycastHit hit_R;
	public RaycastHit hit_L;
	
	public void FixedUpdate () {
		
		// While flag is false the three bools keep their last values.
		if( flag ){
			
			ray_f = new Ray( transform.position,transform.forward );
			ray_r = new Ray( transform.position,transform.right );
			ray_l = new Ray( transform.position,-transform.right );
			
			if( Physics.Raycast( ray_f, out hit, 0.7f ) )hitF = true;
			else hitF = false;
			
			if( Physics.Raycast( ray_r, out hit_R, 0.4f ) ) hitR = true;
			else hitR = false;
			
			if( Physics.Raycast( ray_l, out hit_L, 0.4f ) )hitL = true;
			else hitL = false;
		}
	}
	
    public void Main () { }
}
