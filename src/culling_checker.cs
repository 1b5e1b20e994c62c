/// <summary>
/// Every 60th frame, activates the map object while the player is nearer than MAX_DIST to where
/// this object stood at Start, and deactivates it otherwise.
/// </summary>
[System.Serializable]
public class culling_checker : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject map;
	public UnityEngine.GameObject Player;
	public bool flag;
	public int cnt;
	public UnityEngine.Vector3 pos;
	public float MAX_DIST;

	public virtual void Start()
	{
		Player = UnityEngine.GameObject.FindGameObjectWithTag( "Player" );
		pos = transform.position;
	}

	public virtual void Update()
	{
		cnt++;
		// Counts frames, not seconds; a distance exactly equal to MAX_DIST hides the map.
		if ( cnt >= 60 )
		{
			cnt = 0;
			if ( GetDist() >= MAX_DIST )
				map.SetActive( false );
			else
				map.SetActive( true );
		}
	}

	public virtual float GetDist()
	{
		return UnityEngine.Vector3.Distance( pos, Player.transform.position );
	}

	public virtual void Main(){}
}
