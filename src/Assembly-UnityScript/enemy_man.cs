/// <summary>
/// Once On(true) is called, turns toward the Player-tagged object for one second, then moves
/// forward 10 units per second along its local z. At six seconds it reports "man" to the player's
/// CheckEnemyFlag and destroys itself. It freezes while playerControl.pause is set.
/// </summary>
[System.Serializable]
public class enemy_man : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject player;
    public float time;
    public bool flag;

    public virtual void Start() {
        player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        time = 0;
    }

    public virtual void Update() {
        if (!playerControl.pause && flag) {
            time += UnityEngine.Time.deltaTime;
            if (time < 1f) this.transform.LookAt(player.transform.position);
            if (time > 1f) this.transform.Translate(new UnityEngine.Vector3(0f, 0f, 10f) * UnityEngine.Time.deltaTime);
            if (time >= 6) {
                player.SendMessage("CheckEnemyFlag", "man");
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }

    public virtual void On(bool f) {
        flag = f;
    }
}
