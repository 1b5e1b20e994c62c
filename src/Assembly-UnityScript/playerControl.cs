/// <summary>
/// Runs the first-person player: mouse look and CharacterController walking with gravity, a light
/// power meter refilled from spare batteries, footstep and pickup sounds, zone-based music and the
/// on-screen HUD. The integer mode drives the flow. 1 is normal play. 2 is a one-frame step that
/// switches off the light and sets death. 4 plays the face animation, then loads GameOver. 3 hands
/// control to the bike and then disables this component in mode 0. Other objects reach it by
/// SendMessage: floorSensor calls COL, and enemies call CheckEnemyFlag. The static pause flag is
/// read by the enemy scripts, which stop while it is set.
/// </summary>
[System.Serializable]
public class playerControl : UnityEngine.MonoBehaviour {
    [System.NonSerialized]
    public static bool pause;

    public int mode;
    public bool death;
    public UnityEngine.GameObject PL;
    public UnityEngine.GameObject CAM;
    public UnityEngine.GameObject Emp;
    /// <summary>
    /// One entry per collectible, 13 in all. Entries are set when a piece is touched and saved to
    /// PlayerPrefs as a string of 0s and 1s.
    /// </summary>
    public bool[] omakeFlag;
    public UnityEngine.GameObject enemy_face;
    public bool faceFlag;
    public UnityEngine.GameObject enemy_man;
    public bool manFlag;
    public UnityEngine.GameObject enemy_oni;
    public bool oniFlag;
    public UnityEngine.GameObject enemy_tonnel;
    public bool tonnelFlag;
    public UnityEngine.GameObject enemy_dog_human;
    public bool dogHumanFlag;
    public UnityEngine.GameObject bike;
    public UnityEngine.GameObject bikeObj;
    /// <summary>
    /// Light charge. It drops by one each second while alive and is refilled to powerMAX from
    /// battery, which counts spare batteries.
    /// </summary>
    public int power;
    public int powerMAX;
    public int battery;
    public float speed;
    public float rot_speed;
    public float gravity;
    private UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;
    private float camRot;
    public float x;
    public float y;
    /// <summary>
    /// Half the screen height and half the screen width, set in Start. HUD positions are expressed
    /// as multiples of these.
    /// </summary>
    public int SH;
    public int SW;
    public float stepTime;
    public float timer;
    public string floorType;
    public float TIME;
    public float time;
    /// <summary>
    /// Seconds left to show the bike status lines in OnGUI. It is set to 6 on touching the bike and
    /// counted down in Update.
    /// </summary>
    public float b_time;
    public bool oil;
    public bool gasoline;
    public bool plug;
    public bool tire;
    public bool exit;
    public UnityEngine.AudioClip SE_conc;
    public UnityEngine.AudioClip SE_glass;
    public UnityEngine.AudioClip SE_wood;
    public UnityEngine.AudioClip SE_get_battery;
    public UnityEngine.AudioClip SE_get_item;
    public UnityEngine.AudioClip SE_door1;
    public UnityEngine.AudioClip SE_door_plug1;
    public UnityEngine.AudioClip SE_door_locker;
    public UnityEngine.AudioClip BGM_forest;
    public UnityEngine.AudioClip BGM_cave;
    public UnityEngine.AudioClip BGM_waterLand;
    public UnityEngine.AudioClip SE_omake;
    public float volume;
    /// <summary>
    /// Music zone, 0 to 4, chosen by OnTriggerExit from which side of a sensor the player leaves
    /// on, and read by BGM.
    /// </summary>
    public int Smode;
    public UnityEngine.GUIStyle moji;
    public UnityEngine.Texture batteryTex;
    public UnityEngine.Texture faceTex;
    public UnityEngine.Texture itemsTex;
    public UnityEngine.Texture checkTex;

    public virtual void Start() {
        omakeFlag = new bool[13];
        powerMAX = 120;
        power = powerMAX;
        battery = 0;
        TIME = 0f;
        mode = 1;
        stepTime = 0.3f;
        SH = UnityEngine.Screen.height / 2;
        SW = UnityEngine.Screen.width / 2;
        this.gameObject.audio.clip = BGM_forest;
        this.gameObject.audio.loop = true;
        this.gameObject.audio.Play();
    }

    public virtual void Update() {
        if (!pause) {
            // The pause key is read here and the unpause key in the else branch, so one press
            // cannot both pause and unpause in the same frame.
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.P)) pause = true;
            BGM();
            if (mode == 1) {
                TIME += UnityEngine.Time.deltaTime;
                UnityEngine.Vector3 angles = CAM.transform.eulerAngles;
                // Mouse Y builds up a pitch clamped to ±90°. The camera's full angles, with that
                // pitch, are then copied onto PL as well.
                camRot -= UnityEngine.Input.GetAxis("Mouse Y");
                camRot = UnityEngine.Mathf.Clamp(camRot, -90f, 90f);
                angles.x = camRot;
                CAM.transform.eulerAngles = angles;
                PL.transform.eulerAngles = angles;
                UnityEngine.CharacterController controller = this.GetComponent<UnityEngine.CharacterController>();
                if (controller.isGrounded) {
                    // Input becomes a unit vector or zero before scaling, so moving diagonally is
                    // no faster. Vertical feeds local y, matching the Mouse X turn about local z
                    // below.
                    moveDirection = new UnityEngine.Vector3(-UnityEngine.Input.GetAxis("Horizontal"), UnityEngine.Input.GetAxis("Vertical"), 0f).normalized;
                    moveDirection = this.transform.TransformDirection(moveDirection);
                    moveDirection *= speed;
                }
                // Footsteps play only while W or S is held: one every stepTime (0.3 s), using the
                // floor tag reported through COL. Tags that SE does not recognise stay silent.
                if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.W) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.S)) {
                    timer += UnityEngine.Time.deltaTime;
                    if (timer >= stepTime) {
                        timer = 0f;
                        SE(floorType);
                    }
                }
                this.transform.Rotate(0f, 0f, UnityEngine.Input.GetAxis("Mouse X"));
                moveDirection.y -= gravity * UnityEngine.Time.deltaTime;
                // Falling below -24 lifts the player to y = 38 with no vertical speed. The return
                // skips this frame's move, power drain and b_time countdown.
                if (this.transform.position.y < -24f) {
                    UnityEngine.Vector3 position = this.transform.position;
                    position.y = 38f;
                    this.transform.position = position;
                    moveDirection.y = 0f;
                    return;
                }
                controller.Move(moveDirection * UnityEngine.Time.deltaTime);
                time += UnityEngine.Time.deltaTime;
                if (!death) {
                    if (time >= 1f) {
                        power--;
                        time = 0f;
                    }
                    // Power runs out after 120 seconds at full charge. A spare battery then
                    // refills it to powerMAX; with none left, mode 2 switches the light off and
                    // starts the 22-second death countdown, which is timed by time.
                    if (power == 0) {
                        if (battery != 0) {
                            battery--;
                            power = powerMAX;
                            time = 0f;
                        } else {
                            mode = 2;
                            time = 0f;
                        }
                    }
                } else if (time >= 22f) {
                    mode = 4;
                    time = 0f;
                    // timer starts at the full screen height and shrinks in mode 4, driving the
                    // size of the face drawn in OnGUI.
                    timer = SH * 2;
                }
            }
            if (b_time > 0f) b_time -= UnityEngine.Time.deltaTime; else b_time = 0f;
        } else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.P)) {
            pause = false;
        }
        // This block and the ones below run even while paused. Mode 2 lasts one frame: it turns
        // off the light, sets death and returns to normal play.
        if (mode == 2) {
            PL.gameObject.light.enabled = false;
            mode = 1;
            death = true;
        }
        if (mode == 4) {
            time += UnityEngine.Time.deltaTime;
            // timer falls by the full screen height every 0.5 s, reaching 0 at 0.5 s, and the
            // GameOver scene loads at 0.8 s.
            timer -= SH * 2 * (UnityEngine.Time.deltaTime / 0.5f);
            if (time >= 0.8f) UnityEngine.Application.LoadLevel("GameOver");
        }
        // One second after OnGUI sets mode 3, the bike takes over. The tunnel wall and the face
        // and oni enemies are removed, and the camera and music are stopped. The player and bike
        // are moved to fixed heights, and this component disables itself, which ends its Update,
        // LateUpdate and OnGUI calls.
        if (mode == 3) {
            time += UnityEngine.Time.deltaTime;
            if (time >= 1f) {
                bike.SetActive(true);
                bike.SendMessage("On");
                UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("invisibleWall_tonnelA"));
                UnityEngine.Object.Destroy(enemy_face);
                UnityEngine.Object.Destroy(enemy_oni);
                oniFlag = false;
                faceFlag = false;
                this.GetComponent<culling>().bikemode = true;
                CAM.camera.enabled = false;
                mode = 0;
                UnityEngine.Vector3 position = this.transform.position;
                position.y = 6f;
                this.transform.position = position;
                UnityEngine.Vector3 bikePosition = bikeObj.transform.position;
                bikePosition.y = -2f;
                bikeObj.transform.position = bikePosition;
                this.audio.Stop();
                this.enabled = false;
            }
        }
    }

    public virtual void SE(string name) {
        // Each known name plays its clip once at a fixed volume. Any other name plays nothing.
        if (name == "SE_conc") {
            this.gameObject.audio.PlayOneShot(SE_conc, 0.2f);
        } else if (name == "SE_wood") {
            this.gameObject.audio.PlayOneShot(SE_wood, 0.4f);
        } else if (name == "SE_glass") {
            this.gameObject.audio.PlayOneShot(SE_glass, 0.2f);
        } else if (name == "SE_get_battery") {
            this.gameObject.audio.PlayOneShot(SE_get_battery, 0.5f);
        } else if (name == "SE_get_item") {
            this.gameObject.audio.PlayOneShot(SE_get_item, 0.5f);
        } else if (name == "SE_door1") {
            this.gameObject.audio.PlayOneShot(SE_door1, 0.8f);
        } else if (name == "SE_door_plug1") {
            this.gameObject.audio.PlayOneShot(SE_door_plug1, 0.4f);
        } else if (name == "SE_door_locker") {
            this.gameObject.audio.PlayOneShot(SE_door_locker, 0.6f);
        }
    }

    public virtual void COL(string name) {
        floorType = name;
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider col) {
        string tag = col.tag;
        if (tag == "item") {
            string itemName = col.gameObject.name;
            // Spawned batteries carry the "(Clone)" suffix, so both names are accepted. If the
            // player is dead, the light comes back and power is set to 1. Within a second power
            // then hits 0, and the refill logic spends the battery just added, refilling power to
            // 120.
            if (itemName == "item_battery" || itemName == "item_battery(Clone)") {
                battery++;
                if (death) {
                    death = false;
                    PL.gameObject.light.enabled = true;
                    power = 1;
                }
                UnityEngine.Object.Destroy(col.gameObject);
                SE("SE_get_battery");
            }
            if (itemName == "item_plug") {
                plug = true;
                UnityEngine.Object.Destroy(col.gameObject);
                enemy_face.SendMessage("SetPos", "plug");
                SE("SE_get_item");
            }
            if (itemName == "item_tire") {
                tire = true;
                UnityEngine.Object.Destroy(col.gameObject);
                SE("SE_get_item");
                enemy_dog_human.gameObject.SendMessage("On");
            }
            if (itemName == "item_OIL") {
                oil = true;
                UnityEngine.Object.Destroy(col.gameObject);
                enemy_face.SendMessage("SetPos", "oil");
                SE("SE_get_item");
            }
            if (itemName == "item_gasoline") {
                gasoline = true;
                UnityEngine.Object.Destroy(col.gameObject);
                // On toggles the oni, so this call is what activates it after being inactive.
                enemy_oni.SendMessage("On");
                SE("SE_get_item");
            }
        } else if (tag == "bike") {
            b_time = 6f;
        } else if (tag == "door") {
            col.gameObject.SendMessage("Open");
        } else if (tag == "omake") {
            // The piece's object name must parse to an index from 0 to 12. For example, pieces 0
            // and 2 collected save "1010000000000".
            int index = UnityScript.Lang.UnityBuiltins.parseInt(col.gameObject.name);
            omakeFlag[index] = true;
            string flags = "";
            for (int i = 0; i < 13; i++) {
                if (omakeFlag[i]) flags += "1"; else flags += "0";
            }
            UnityEngine.PlayerPrefs.SetString("OMAKE", flags);
            UnityEngine.Debug.Log(UnityEngine.PlayerPrefs.GetString("OMAKE"));
            UnityEngine.Object.Destroy(col.gameObject);
            this.audio.PlayOneShot(SE_omake);
        }
    }

    public virtual void OnTriggerExit(UnityEngine.Collider c) {
        if (c.tag != "sensor") return;
        string sensorName = c.gameObject.name;
        // The player's position on leaving a sensor decides which side was exited. For example,
        // leaving Maize_In_Out at z = -60 selects zone 1.
        if (sensorName == "Maize_In_Out") {
            if (this.transform.position.z > -57f) Smode = 0; else Smode = 1;
        } else if (sensorName == "Maize_Sound_In") {
            if (this.transform.position.z > -68f) Smode = 1; else Smode = 2;
        } else if (sensorName == "Water_In_Out") {
            if (this.transform.position.x > -54f) Smode = 0; else Smode = 3;
        } else if (sensorName == "Water_Sound_In") {
            if (this.transform.position.z < 64f) Smode = 3; else Smode = 4;
        } else if (sensorName == "Water_Sound_Out") {
            if (this.transform.position.x > 0.2f) Smode = 0; else Smode = 4;
        } else if (sensorName == "monster_Dog_human_AddBOX" && tire && dogHumanFlag && UnityEngine.Vector3.Distance(this.transform.position, enemy_dog_human.transform.position) > 20f) {
            enemy_dog_human.SendMessage("ReBoot");
            UnityEngine.Object.Destroy(c.gameObject);
        }
    }

    public virtual void BGM() {
        if (Smode == 0) {
            // The clip is swapped only when it differs, so the music does not restart every frame.
            if (this.audio.clip != BGM_forest) {
                this.audio.clip = BGM_forest;
                this.audio.volume = 1f;
                this.audio.Play();
            }
            return;
        }
        if (Smode == 1) {
            if (this.audio.clip != BGM_forest) {
                this.audio.clip = BGM_forest;
                this.audio.Play();
            }
            // The forest music fades across the maize band: volume is 1 at z = -57 and 0 at z =
            // -68.
            volume = (68f + this.transform.position.z) / 11f;
            this.audio.volume = volume;
        }
        if (Smode == 2 && this.audio.clip != BGM_cave) {
            this.audio.clip = BGM_cave;
            this.audio.volume = 0.8f;
            this.audio.Play();
        }
        if (Smode == 3) {
            if (this.audio.clip != BGM_forest) {
                this.audio.clip = BGM_forest;
                this.audio.Play();
            }
            // Volume is 1 at z = 24 and falls to 0 at z = 64, approaching the water area.
            volume = (64f - this.transform.position.z) / 40f;
            this.audio.volume = volume;
        }
        if (Smode == 4 && this.audio.clip != BGM_waterLand) {
            this.audio.clip = BGM_waterLand;
            this.audio.volume = 1f;
            this.audio.Play();
        }
    }

    public virtual void DoorCheck(string nam) {
        if (nam == "door_oil") {
            SE("SE_door1");
        } else if (nam == "door_plugA") {
            SE("SE_door_plug1");
        } else if (nam == "door_plugB") {
            SE("SE_door_plug1");
        }
    }

    public virtual void OnGUI() {
        if (mode == 1) {
            bool[] owned = new bool[] { tire, gasoline, oil, plug };
            float[] texOffsets = new float[] { 0f, 0.25f, 0.5f, 0.75f };
            for (int i = 0; i < 4; i++) {
                // Four slots sit at 90% of the screen height, each one-tenth of the screen height
                // square. The order is tire, gasoline, oil, plug, each taking a quarter of
                // itemsTex. Missing items also get checkTex drawn over them.
                UnityEngine.Rect slot = new UnityEngine.Rect(10f + i * SH * 0.2f, SH * 1.8f, SH * 0.2f, SH * 0.2f);
                if (owned[i]) UnityEngine.GUI.DrawTextureWithTexCoords(slot, itemsTex, new UnityEngine.Rect(texOffsets[i], 0f, 0.25f, 1f));
                if (!owned[i]) {
                    UnityEngine.GUI.DrawTextureWithTexCoords(slot, itemsTex, new UnityEngine.Rect(texOffsets[i], 0f, 0.25f, 1f));
                    UnityEngine.GUI.DrawTexture(slot, checkTex);
                }
            }
        }
        // The power icon picks a quadrant of batteryTex: one below 40, another from 40 to 79, and
        // a third at 80 or more. Spare batteries use the fourth quadrant and are drawn 32 pixels
        // apart from x = 60.
        if (power < 40) UnityEngine.GUI.DrawTextureWithTexCoords(new UnityEngine.Rect(5f, 5f, 40f, 40f), batteryTex, new UnityEngine.Rect(0f, 0.5f, 0.5f, 0.5f));
        if (power >= 40 && power < 80) UnityEngine.GUI.DrawTextureWithTexCoords(new UnityEngine.Rect(5f, 5f, 40f, 40f), batteryTex, new UnityEngine.Rect(0.5f, 0.5f, 0.5f, 0.5f));
        if (power >= 80) UnityEngine.GUI.DrawTextureWithTexCoords(new UnityEngine.Rect(5f, 5f, 40f, 40f), batteryTex, new UnityEngine.Rect(0f, 0f, 0.5f, 0.5f));
        if (battery != 0) {
            for (int i = 0; i < battery; i++) UnityEngine.GUI.DrawTextureWithTexCoords(new UnityEngine.Rect(60 + i * 32, 8f, 32f, 32f), batteryTex, new UnityEngine.Rect(0.5f, 0f, 0.5f, 0.5f));
        }
        if (b_time != 0f) {
            if (!oil) UnityEngine.GUI.Label(new UnityEngine.Rect(5f, 50f, 300f, 16f), "・オイルが不足している -Oil is insufficient", moji);
            else UnityEngine.GUI.Label(new UnityEngine.Rect(5f, 50f, 300f, 16f), "・オイル充填完了！ -Oil is OK!", moji);
            if (!gasoline) UnityEngine.GUI.Label(new UnityEngine.Rect(5f, 70f, 300f, 16f), "・ガソリンも無い... -gasoline is empty...:(", moji);
            else UnityEngine.GUI.Label(new UnityEngine.Rect(5f, 70f, 300f, 16f), "・レギュラー満タン、入りました！ -gasoline is full!", moji);
            if (!plug) UnityEngine.GUI.Label(new UnityEngine.Rect(5f, 90f, 300f, 16f), "・スパークプラグがイカレてる！ -spark plug is broken...", moji);
            else UnityEngine.GUI.Label(new UnityEngine.Rect(5f, 90f, 300f, 16f), "・取換え完了！ -Replaced it!", moji);
            if (!tire) UnityEngine.GUI.Label(new UnityEngine.Rect(5f, 110f, 300f, 16f), "・タイヤがパンクしている！！ -Tire is punctured!!taiyaha  ", moji);
            else UnityEngine.GUI.Label(new UnityEngine.Rect(5f, 110f, 300f, 16f), "・訳の分からないタイヤと交換した -I have replaced the tire.", moji);
            // With all four parts and the exit open, OnGUI itself switches to mode 3, which starts
            // the bike hand-off in Update. Without the exit, a warning is shown with the font size
            // briefly raised to 32.
            if (oil && gasoline && plug && tire) {
                if (!exit) {
                    moji.fontSize = 32;
                    UnityEngine.GUI.Label(new UnityEngine.Rect(200f, 380f, 400f, 40f), "まだ脱出ルートを確保していない！", moji);
                    UnityEngine.GUI.Label(new UnityEngine.Rect(200f, 420f, 400f, 40f), "You don't still open a fence door!", moji);
                    moji.fontSize = 16;
                } else {
                    mode = 3;
                    b_time = 0f;
                    time = 0f;
                }
            }
        }
        // Face size is the full screen height minus timer, so it grows from 0 at the start of mode
        // 4. It stays centred horizontally, and its top moves from 1.2 half-heights down the
        // screen up toward 0.
        if (mode == 4) UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(SW - (SH * 2 - timer) / 2f, timer * 0.6f, SH * 2 - timer, SH * 2 - timer), faceTex);
    }

    public virtual void OpenExit() {
        exit = true;
    }

    /// <summary>
    /// Enemies send their own name here when they remove themselves, clearing the matching flag.
    /// </summary>
    public virtual void CheckEnemyFlag(string nam) {
        if (nam == "oni") {
            oniFlag = false;
        } else if (nam == "face") {
            faceFlag = false;
        } else if (nam == "tonnel") {
            tonnelFlag = false;
        } else if (nam == "man") {
            manFlag = false;
        } else if (nam == "dogHuman") {
            dogHumanFlag = false;
        }
    }

    private void LateUpdate() {
        // The cursor is locked again every frame after Update has run.
        UnityEngine.Screen.lockCursor = true;
    }
}
