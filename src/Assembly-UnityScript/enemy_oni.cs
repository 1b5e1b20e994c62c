/// <summary>
/// A chasing enemy that is started by On, which plays its audio and animation and places it at a
/// fixed spot. Each unpaused frame, Update caches the player's and its own x/z positions, walks
/// forward with gravity, and asks CheckRayHit whether something blocks the line to the player. If
/// nothing does, Look steers it straight at the player; otherwise Move_AI follows walls using three
/// short raycasts. CheckRayHit also loads the GameOver scene on contact, and after 240 seconds of
/// activity the enemy reports "oni" to the player and destroys itself.
/// </summary>
[System.Serializable]
public class enemy_oni : UnityEngine.MonoBehaviour {
    public bool flag;
    public UnityEngine.GameObject target;
    public float speed;
    /// <summary>
    /// Counts Move_AI's turns by Rot since the last flip. When it reaches CNT, Rot changes sign, so
    /// the enemy alternates between sweeping left and sweeping right.
    /// </summary>
    public int cnt;
    public float Rot = -2.2f;
    public int CNT;
    private UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;
    private float rad;
    private float lx;
    private float px;
    private float py;
    private float mx;
    private float my;
    public UnityEngine.AudioClip voice;
    public float timer;

    public virtual void Start() {
        target = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        this.gameObject.audio.clip = voice;
        CNT = 20;
    }

    public virtual void Update() {
        if (!playerControl.pause && flag) {
            px = target.transform.position.x;
            py = target.transform.position.z;
            mx = this.transform.position.x;
            my = this.transform.position.z;
            timer += UnityEngine.Time.deltaTime;
            if (timer >= 240) {
                target.SendMessage("CheckEnemyFlag", "oni");
                UnityEngine.Object.Destroy(this.gameObject);
            }
            UnityEngine.CharacterController controller = this.GetComponent<UnityEngine.CharacterController>();
            // Forward speed is reset only while grounded. In the air the enemy keeps its last
            // horizontal velocity, and the y component keeps falling at 8 units per second
            // squared.
            if (controller.isGrounded) {
                moveDirection = this.transform.TransformDirection(new UnityEngine.Vector3(0f, 0f, 1f));
                moveDirection *= speed;
            }
            moveDirection.y -= 8 * UnityEngine.Time.deltaTime;
            if (!CheckRayHit()) {
                Look();
                cnt = 0;
            } else {
                Move_AI();
            }
            controller.Move(moveDirection * UnityEngine.Time.deltaTime);
        }
    }

    public virtual void On() {
        if (flag) {
            flag = false;
        } else {
            flag = true;
            this.gameObject.audio.Play();
            this.animation.Play();
            this.gameObject.transform.position = new UnityEngine.Vector3(-59.8f, 8.4f, 66.7f);
        }
    }

    public virtual void Look() {
        rad = this.transform.eulerAngles.y;
        if (rad > 180) rad -= 360;
        rad = rad / 180 * 3.1415925f;
        // Converts the player offset into the enemy's sideways (right) axis. The enemy yaws by
        // that many degrees this frame, so a player 3 units to its right turns it 3° right, and a
        // player straight ahead turns it not at all.
        lx = (px - mx) * UnityEngine.Mathf.Cos(-rad) + (py - my) * UnityEngine.Mathf.Sin(-rad);
        this.transform.Rotate(0f, lx, 0f);
    }

    public virtual void Move_AI() {
        UnityEngine.Ray frontRay = new UnityEngine.Ray(this.transform.position, this.transform.forward);
        UnityEngine.Ray leftRay = new UnityEngine.Ray(this.transform.position, -this.transform.right);
        UnityEngine.Ray rightRay = new UnityEngine.Ray(this.transform.position, this.transform.right);
        UnityEngine.RaycastHit hit;
        // Mask 1 limits the three rays to layer 0.
        int layerMask = 1;
        bool front = UnityEngine.Physics.Raycast(frontRay, out hit, 2f, layerMask);
        bool left = UnityEngine.Physics.Raycast(leftRay, out hit, 1.4f, layerMask);
        bool right = UnityEngine.Physics.Raycast(rightRay, out hit, 1.4f, layerMask);
        // With the front blocked, if only one side is blocked the enemy turns away from that side.
        // If both sides or neither side are blocked, it turns by Rot and counts the turn.
        if (front) {
            if (left && !right) this.transform.Rotate(0f, 2.2f, 0f);
        }
        if (front) {
            if (right && !left) this.transform.Rotate(0f, -2.2f, 0f);
        }
        if (front && !left && !right) {
            this.transform.Rotate(0f, Rot, 0f);
            cnt++;
        }
        if (front && right && left) {
            this.transform.Rotate(0f, Rot, 0f);
            cnt++;
        }
        if (cnt >= CNT) {
            Rot *= -1;
            cnt = 0;
            // The integer Range excludes its upper bound, so the next flip comes after 20 to 69
            // counted turns.
            CNT = UnityEngine.Random.Range(20, 70);
        }
    }

    public virtual bool CheckRayHit() {
        UnityEngine.Ray ray = new UnityEngine.Ray(this.transform.position, target.transform.position - this.transform.position);
        // This is the horizontal distance, built from the px, py, mx and my values cached in
        // Update, so it is only current when called from there.
        float distance = UnityEngine.Mathf.Sqrt((px - mx) * (px - mx) + (py - my) * (py - my));
        float heightDiff = target.transform.position.y - this.transform.position.y;
        // Contact means within 1.15 units horizontally and less than 0.8 units apart vertically.
        if (distance <= 1.15f && UnityEngine.Mathf.Sqrt(heightDiff * heightDiff) < 0.8f) {
            UnityEngine.Application.LoadLevel("GameOver");
            return false;
        }
        UnityEngine.RaycastHit hit;
        if (!UnityEngine.Physics.Raycast(ray, out hit, distance)) return false;
        // The gap is how far short of the player the ray stopped. With the player 10 away, a hit
        // at 9.5 gives 0.5, which counts as a clear view. A hit at 4 gives 6, which counts as
        // blocked and sends the enemy to Move_AI.
        float gap = distance - UnityEngine.Mathf.Sqrt((mx - hit.point.x) * (mx - hit.point.x) + (my - hit.point.z) * (my - hit.point.z));
        return gap >= 1f;
    }
}
