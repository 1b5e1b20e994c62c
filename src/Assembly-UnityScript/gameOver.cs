/// <summary>
/// Shows the game-over sprite, animates it, then fades the music and returns to the title. Every
/// 0.08 s the texture row steps through 0, 0.25 and 0.5 before wrapping. After 5 s mode becomes 1,
/// the volume drops by 1/5 per second, and 5 s later the title scene loads.
/// </summary>
[System.Serializable]
public class gameOver : UnityEngine.MonoBehaviour {

    private int mode;
    private float TIME;
    private float time;
    private float TexCoordPos;
    public UnityEngine.Texture gameOverTex;
    public int SH;
    public int SW;

    public virtual void Start() {
        TexCoordPos = 0;
        mode = 0;
        SH = UnityEngine.Screen.height;
        SW = UnityEngine.Screen.width;
    }

    public virtual void Update() {
        time += UnityEngine.Time.deltaTime;
        TIME += UnityEngine.Time.deltaTime;
        if (time >= 0.08f) {
            time = 0;
            TexCoordPos += 0.25f;
            if (TexCoordPos >= 0.75f) TexCoordPos = 0;
        }
        if (mode == 0 && TIME >= 5f) {
            mode = 1;
            TIME = 0;
        }
        if (mode == 1) {
            this.gameObject.audio.volume -= UnityEngine.Time.deltaTime / 5f;
            if (TIME >= 5f) UnityEngine.Application.LoadLevel("title");
        }
    }

    public virtual void OnGUI() {
        // The sprite is centred horizontally, 40% of the screen width wide and half that tall,
        // with its top at 60% of the screen height.
        UnityEngine.GUI.DrawTextureWithTexCoords(new UnityEngine.Rect(SW / 2 - SW * 0.2f, SH * 0.6f, SW * 0.4f, SW * 0.2f), gameOverTex, new UnityEngine.Rect(0f, TexCoordPos, 1f, 0.25f));
    }
}
