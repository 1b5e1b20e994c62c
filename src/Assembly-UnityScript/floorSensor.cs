/// <summary>
/// While touching a collider, sends that collider's tag to the player's COL whenever it differs
/// from the stored floorType, and footsteps are played from that value.
/// </summary>
[System.Serializable]
public class floorSensor : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject player;

    public virtual void OnCollisionStay(UnityEngine.Collision col) {
        playerControl control = player.gameObject.GetComponent<playerControl>();
        if (control.floorType != col.collider.tag) player.gameObject.SendMessage("COL", col.collider.tag);
    }
}
