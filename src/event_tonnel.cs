/// <summary>
/// Plays a five-second cutscene: Open() sets the player's playerControl mode to 0, switches from
/// the player camera to the event camera and sends On to the enemy. Update then restores the camera
/// and mode 1 and removes this object.
/// </summary>
[System.Serializable]
public class event_tonnel : UnityEngine.MonoBehaviour
{
	public bool flag;
	public UnityEngine.Camera mainCam;
	public UnityEngine.Camera eventCam;
	public UnityEngine.GameObject player;
	public UnityEngine.GameObject enemy;
	public playerControl other;
	public float time;

	public virtual void Start()
	{
		player = UnityEngine.GameObject.FindGameObjectWithTag( "Player" );
		mainCam = ( UnityEngine.Camera )UnityEngine.GameObject.Find( "PlayerCam" ).GetComponent( typeof( UnityEngine.Camera ) );
		eventCam = ( UnityEngine.Camera )UnityEngine.GameObject.Find( "event_cam_tonnel" ).GetComponent( typeof( UnityEngine.Camera ) );
		other = ( playerControl )player.GetComponent( typeof( playerControl ) );
	}

	public virtual void Open()
	{
		other.mode = 0;
		flag = true;
		mainCam.enabled = false;
		eventCam.enabled = true;
		enemy.SendMessage( "On" );
	}

	public virtual void Update()
	{
		if ( flag )
		{
			time += UnityEngine.Time.deltaTime;
			if ( time >= 5f )
			{
				mainCam.enabled = true;
				eventCam.enabled = false;
				// Destroy takes effect at the end of the frame, so the mode change below still
				// runs.
				UnityEngine.Object.Destroy( gameObject );
				other.mode = 1;
			}
		}
	}

	public virtual void Main(){}
}
