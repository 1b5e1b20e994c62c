/*
 * Streams scenery props around a moving point. Start gathers every object tagged nearObj, records
 * the position of each by name into per-kind arrays (rotation too for the bamboo kinds) and
 * destroys the originals. While flag is set, every 16th frame Update measures from this object or,
 * in bikemode, the bike, spawns a prefab at each recorded spot inside MAX_DIST not yet marked, and
 * unmarks spots outside it. searchInst then destroys tagged objects beyond MAX_DIST, so spawned
 * copies are removed only if they carry the nearObj tag.
 */
using UnityEngine;

[System.Serializable]
public class culling : MonoBehaviour {
	
	public bool flag=false;
	public bool bikemode=false;
	
	/// <summary>
	/// Reference point for both spawning and searchInst, refreshed on each pass.
	/// </summary>
	public Vector3 myPos;
	public float dist;
	/// <summary>
	/// Frame counter that throttles work to once every 16 frames.
	/// </summary>
	public int cnt;
	/// <summary>
	/// One radius for spawning, unmarking and destroying.
	/// </summary>
	public int  MAX_DIST;
	
	public GameObject bike; 
	
	/// <summary>
	/// Each kind pairs recorded positions, a marked flag per spot, a count of filled entries and a
	/// prefab; the arrays must be sized beforehand, since Start writes by index and never grows
	/// them.
	/// </summary>
	public Vector3[] tree;
	public bool[] tree_flag;
	public int cnt_tree;
	public GameObject inst_tree;
	
	public Vector3[] susuki;
	public bool[] susuki_flag;
	public int cnt_susuki;
	public GameObject inst_susuki;
	
	public Vector3[] shrubA;
	public bool[] shrubA_flag;
	public int cnt_shA;
	public GameObject inst_shrubA;
	
	public Vector3[] shrubB;
	public bool[] shrubB_flag;
	public int cnt_shB;
	public GameObject inst_shrubB;
	
	
	public Vector3[] shrubC;
	public bool[] shrubC_flag;
	public int cnt_shC;
	public GameObject inst_shrubC;
	
	public Vector3[] shrubD;
	public bool[] shrubD_flag;
	public int cnt_shD;
	public GameObject inst_shrubD;
	
	public Vector3[] shrubE;
	public bool[] shrubE_flag;
	public int cnt_shE;
	public GameObject inst_shrubE;
	
	
	public Vector3[] shrubF;
	public bool[] shrubF_flag;
	public int cnt_shF;
	public GameObject inst_shrubF;
	
	
	public Vector3[] BanA;
	/// <summary>
	/// Bamboo keeps each recorded rotation; the other kinds spawn with a random yaw.
	/// </summary>
	public Quaternion[] BanARot;
	public bool[] BanA_flag;
	public int cnt_BanA;
	public GameObject inst_BanA;
	
	public Vector3[] BanB;
	public Quaternion[] BanBRot;
	public bool[] BanB_flag;
	public int cnt_BanB;
	public GameObject inst_BanB;
	
    public Vector3[] BG_treeA;
	public bool[] BG_treeA_flag;
	public int cnt_BG_treeA;
	public GameObject inst_BG_treeA;
	
	public Vector3[] BG_treeB;
	public bool[] BG_treeB_flag;
	public int cnt_BG_treeB;
	public GameObject inst_BG_treeB;
	
	
	public virtual void Start () {
		
		
		GameObject[] array=GameObject.FindGameObjectsWithTag("nearObj");

		foreach (GameObject search in array) {
		switch(search.name){
		// Names must match exactly; tagged objects with other names survive Start and fall to
		// searchInst once far away. Destroy is deferred to the end of the frame, so the transform
		// read here is still valid.
		case "shrubA":shrubA[cnt_shA]=search.gameObject.transform.position;cnt_shA++;Object.Destroy(search);break;
		case "shrubB":shrubB[cnt_shB]=search.gameObject.transform.position;cnt_shB++;Object.Destroy(search);break;
		case "shrubC":shrubC[cnt_shC]=search.gameObject.transform.position;cnt_shC++;Object.Destroy(search);break;
		case "shrubD":shrubD[cnt_shD]=search.gameObject.transform.position;cnt_shD++;Object.Destroy(search);break;
	    case "shrubE":shrubE[cnt_shE]=search.gameObject.transform.position;cnt_shE++;Object.Destroy(search);break;
	    case "shrubF":shrubF[cnt_shF]=search.gameObject.transform.position;cnt_shF++;Object.Destroy(search);break;
		case "banbooA":BanA[cnt_BanA ]=search.gameObject.transform.position;BanARot[cnt_BanA ]=search.gameObject.transform.rotation;cnt_BanA ++;Object.Destroy(search);break;
		case "banbooB":BanB[cnt_BanB]=search.gameObject.transform.position;BanBRot[cnt_BanB]=search.gameObject.transform.rotation;cnt_BanB++;Object.Destroy(search);break;
		case "BG_treeA":BG_treeA[cnt_BG_treeA ]=search.gameObject.transform.position;cnt_BG_treeA++;Object.Destroy(search);break;
		case "susuki":susuki[cnt_susuki ]=search.gameObject.transform.position;cnt_susuki++;Object.Destroy(search);break;
		case "tree_sugi_hi":tree[cnt_tree]=search.gameObject.transform.position;cnt_tree++;Object.Destroy(search);break;
		case "BG_treeB":BG_treeB[cnt_BG_treeB ]=search.gameObject.transform.position;cnt_BG_treeB++;Object.Destroy(search);break;
	    }	
		
		}
	
	}

	public virtual void Update () {
		
		if(flag){
			
			
			
			
			
			 		cnt++;
		if(cnt>=16){
			// The bike is used as the reference point when bikemode is on.
			if(!bikemode)	    myPos = transform.position;
		    else                myPos = bike.transform.position;
			
			
			dist=0;
			for(int i=0;i<cnt_shA;i++){
				dist = Vector3.Distance(myPos,shrubA[i]);
				// Distance exactly at MAX_DIST counts as outside, so the spot is unmarked.
				if(dist<MAX_DIST){
					if(!shrubA_flag[i]){
						// Fixed 270 degree tilt with an integer yaw from 0 to 358, as the int
						// overload excludes the maximum.
						Instantiate(inst_shrubA,shrubA[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    shrubA_flag[i]=true;
					}
				}else shrubA_flag[i]=false;
			}
			
				for(int i=0;i<cnt_shB;i++){
				dist = Vector3.Distance(myPos,shrubB[i]);
				if(dist<MAX_DIST){
					if(!shrubB_flag[i]){
						Instantiate(inst_shrubB,shrubB[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    shrubB_flag[i]=true;
					}
				}else shrubB_flag[i]=false;
			}
			
			for(int i=0;i<cnt_shC;i++){
				dist = Vector3.Distance(myPos,shrubC[i]);
				if(dist<MAX_DIST){
					if(!shrubC_flag[i]){
						Instantiate(inst_shrubC,shrubC[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    shrubC_flag[i]=true;
					}
				}else shrubC_flag[i]=false;
			}
			
			for(int i=0;i<cnt_shD;i++){
				dist = Vector3.Distance(myPos,shrubD[i]);
				if(dist<MAX_DIST){
					if(!shrubD_flag[i]){
						Instantiate(inst_shrubD,shrubD[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    shrubD_flag[i]=true;
					}
				}else shrubD_flag[i]=false;
			}
				
			for(int i=0;i<cnt_shE;i++){
				dist = Vector3.Distance(myPos,shrubE[i]);
				if(dist<MAX_DIST){
					if(!shrubE_flag[i]){
						Instantiate(inst_shrubE,shrubE[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    shrubE_flag[i]=true;
					}
				}else shrubE_flag[i]=false;
			}
			
			for(int i=0;i<cnt_shF;i++){
				dist = Vector3.Distance(myPos,shrubF[i]);
				if(dist<MAX_DIST){
					if(!shrubF_flag[i]){
						Instantiate(inst_shrubF,shrubF[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    shrubF_flag[i]=true;
					}
				}else shrubF_flag[i]=false;
			}
				
		    
			for(int i=0;i<cnt_BanA;i++){
				dist = Vector3.Distance(myPos,BanA[i]);
				if(dist<MAX_DIST){
					if(!BanA_flag[i]){
						Instantiate(inst_BanA,BanA[i], BanARot[i]);
					    BanA_flag[i]=true;
					}
				}else BanA_flag[i]=false;
			}
				
			for(int i=0;i<cnt_BanB;i++){
				dist = Vector3.Distance(myPos,BanB[i]);
				if(dist<MAX_DIST){
					if(!BanB_flag[i]){
						Instantiate(inst_BanB,BanB[i],BanBRot[i]);
					    BanB_flag[i]=true;
					}
				}else BanB_flag[i]=false;
			}
				
				
				
			for(int i=0;i<cnt_BG_treeA;i++){
				dist = Vector3.Distance(myPos,BG_treeA[i]);
				if(dist<MAX_DIST){
					if(!BG_treeA_flag[i]){
						Instantiate(inst_BG_treeA,BG_treeA[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    BG_treeA_flag[i]=true;
					}
				}else BG_treeA_flag[i]=false;
			}
			
			for(int i=0;i<cnt_BG_treeB;i++){
				dist = Vector3.Distance(myPos,BG_treeB[i]);
				if(dist<MAX_DIST){
					if(!BG_treeB_flag[i]){
						Instantiate(inst_BG_treeB,BG_treeB[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    BG_treeB_flag[i]=true;
					}
				}else BG_treeB_flag[i]=false;
			}
			
			for(int i=0;i<cnt_susuki;i++){
				dist = Vector3.Distance(myPos,susuki[i]);
				if(dist<MAX_DIST){
					if(!susuki_flag[i]){
						Instantiate(inst_susuki,susuki[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    susuki_flag[i]=true;
					}
				}else susuki_flag[i]=false;
			}
			
			for(int i=0;i<cnt_tree;i++){
				dist = Vector3.Distance(myPos,tree[i]);
				if(dist<MAX_DIST){
					if(!tree_flag[i]){
						Instantiate(inst_tree,tree[i],Quaternion.Euler(270,Random.Range(0,359),0));
					    tree_flag[i]=true;
					}
				}else tree_flag[i]=false;
			}
			
			// Removes far copies on the same 16-frame cadence, using the myPos just set.
			searchInst("nearObj");
			cnt=0;
		  }
				
		}
		
		
			}
	
	
	

	/// <summary>
	/// Destroys every object with the given tag that lies farther than MAX_DIST from myPos.
	/// </summary>
	public virtual void searchInst(string TAG) {
		GameObject[] EnemiesGo = GameObject.FindGameObjectsWithTag(TAG);	
		float dis=float.MaxValue;
		
		foreach(GameObject Obj in EnemiesGo){
			dis = Vector3.Distance(myPos,Obj.transform.position);
			if(dis>MAX_DIST){
				Object.Destroy(Obj);
			}
		}
	}
}
