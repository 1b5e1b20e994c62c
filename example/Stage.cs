// The stage scene: floors, walls, the player, triggers, enemies, the bike and the scenery scripts.
// Where the jobs' objects stand is logged at load ("where: ...") so that a player can find them.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A slab one unit thick whose top face lies at 'top': floor_wood (-5, 5, top 0, -10, 10)
	/// becomes a box centred at (0, -0.5, 0) of size 10 x 1 x 20, so a 2-tall controller stands on
	/// it at y 1.
	/// </summary>
	static GameObject Floor( string name, string tag, float x0, float x1, float top, float z0, float z1 ) {
		GameObject go = Obj( name, ( x0 + x1 )/2, top - 0.5f, ( z0 + z1 )/2, tag );
		Box( go, x1 - x0, 1, z1 - z0, false );
		return go;
	}

	/// <summary>
	/// Walls are 3 tall and centred at y 1.5, so they span 0 to 3; on layer 9, a Physics.Raycast
	/// mask needs bit 1 &lt;&lt; 9 = 512 to see them.
	/// </summary>
	static GameObject Wall( string name, float x, float z, float sx, float sz ) {
		GameObject go = Obj( name, x, 1.5f, z );
		go.layer = 9;
		Box( go, sx, 3, sz, false );
		return go;
	}

	/// <summary>
	/// A 1 x 2 x 1 trigger centred at y 1, spanning 0 to 2 above the ground; Physics.Step sends
	/// OnTriggerEnter and OnTriggerExit to both objects when a controller or a rigidbody overlaps
	/// it.
	/// </summary>
	static GameObject Trigger( string name, string tag, float x, float z ) {
		GameObject go = Obj( name, x, 1, z, tag );
		Box( go, 1, 2, 1, true );
		return go;
	}

	static GameObject Enemy( string name, float x, float z ) {
		GameObject go = Obj( name, x, 1, z );
		go.AddComponent<CharacterController>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Animation>();
		return go;
	}

	/// <summary>
	/// The trigger carries the door script, and its 'an' field is set to the object passed in, here
	/// a Panel or a ProgramDoor.
	/// </summary>
	static door Door( string name, float x, float z, GameObject an ) {
		door d = Add<door>( Trigger( name, "door", x, z ) );
		d.an = an;
		return d;
	}

	// the panel that a plain door animates
	static GameObject Panel( string name, float x, float z ) {
		GameObject go = Obj( name, x, 1, z );
		go.AddComponent<Animation>();
		return go;
	}

	static GameObject ProgramDoor( string name, float x, float z ) {
		GameObject go = Obj( name, x, 1, z );
		go.transform.eulerAngles = new Vector3( 0, 100, 0 );
		go.AddComponent<AudioSource>();
		door_program p = Add<door_program>( go );
		p.close_rot = 100;
		p.open_rot = 180;
		return go;
	}

	static GameObject Lit( string name, float x, float y, float z, bool on ) {
		GameObject go = Obj( name, x, y, z );
		go.AddComponent<Light>().enabled = on;
		return go;
	}

	static GameObject Cam( string name, float x, float y, float z, bool on ) {
		GameObject go = Obj( name, x, y, z );
		go.AddComponent<Camera>().enabled = on;
		return go;
	}

	/// <summary>
	/// Each object is made before a script field points at it, and values set after Add&lt;T&gt;
	/// are kept, because Add only fills texture, sound and style fields that are still null when it
	/// runs.
	/// </summary>
	static void Stage() {
		// floors: the player starts on wood, glass lies to the +x side, concrete all around
		Floor( "ground_south", "SE_conc", -70, 50, 0, -80, -10 );
		Floor( "ground_north", "SE_conc", -70, 50, 0, 10, 100 );
		Floor( "ground_west", "SE_conc", -70, -5, 0, -10, 10 );
		Floor( "floor_wood", "SE_wood", -5, 5, 0, -10, 10 );
		Floor( "floor_glass", "SE_glass", 5, 50, 0, -10, 10 );
		// Same x and z extent as the ground floors but with its top at -13.3, so anything below
		// ground level lands there instead of falling on.
		Floor( "basement", "SE_conc", -70, 50, -13.3f, -80, 100 );
		Floor( "road", "SE_conc", -4, 4, 0, 100, 200 );
		// past the east edge, high enough to walk under: a player who falls off lands here, out of reach
		Floor( "lookout", "SE_conc", 51, 80, 3.5f, -10, 10 );
		Wall( "road_wall", 4.5f, 143, 1, 94 );
		Wall( "tunnel_wall_west", -51, 85, 1, 14 );
		Wall( "tunnel_wall_east", -40, 92, 1, 10 );
		Box( Obj( "invisibleWall_tonnelA", 0, 1.5f, 101.5f ), 8, 3, 1, false );

		// the player, its light and cameras
		GameObject player = Obj( "Player", 0, 1, 0, "Player" );
		player.transform.eulerAngles = new Vector3( 270, 0, 0 );
		GameObject cam = Cam( "PlayerCam", 0, 1.8f, 0, true );
		cam.tag = "MainCamera";
		Cam( "event_cam_tonnel", -40, 3, 80, false );
		Cam( "bike_cam", 0, 2, 93, false );

		// enemies, waiting out of the way until their scripts place them
		GameObject face = Enemy( "enemy_face", -68, -78 );
		AI_yoshie yoshie = Add<AI_yoshie>( face );
		yoshie.speed = 1.8f;
		yoshie.gravity = 20;
		GameObject oni = Enemy( "enemy_oni", -66, -78 );
		Add<enemy_oni>( oni ).speed = 4;
		GameObject tonnel = Enemy( "enemy_tonnel", -64, -78 );
		Add<enemy_tonnel>( tonnel ).speed = 4;
		GameObject dog = Enemy( "enemy_dog_human", -62, -78 );
		Add<enemy_dog_human>( dog ).speed = 3.7f;
		GameObject man = Obj( "enemy_man", 26, 1, 0 );
		Add<enemy_man>( man );
		// Made a prefab and given to yoshidaAI.item; the Yoshida test expects an
		// item_battery(Clone) once Yoshida has left.
		GameObject battery = Trigger( "item_battery", "item", 0, 0 ).MakePrefab();
		GameObject yoshida = Enemy( "yoshida", -60, -78 );
		Add<yoshidaAI>( yoshida ).item = battery;
		GameObject yoshidaSan = Obj( "yoshida_san", -47.5f, 1, -26.4f );
		yoshidaSan.AddComponent<AudioSource>();
		yoshidaSan.AddComponent<Animation>();
		Add<yoshida_animation>( yoshidaSan );

		// the bike: parked, and the one that rides (inactive until the escape)
		GameObject bikeObj = Obj( "bikeObj", 0, 0.5f, 96 );
		GameObject bike = Obj( "motorBike", 0, 0.43f, 96 );
		Sound( bike, "SE_engine", false );
		motorBike mb = Add<motorBike>( bike );
		mb.front = Obj( "wheel_front", 0, 0.51f, 97.6f );
		mb.back = Obj( "wheel_back", 0, 0.51f, 94.8f );
		// Rigidbody.useGravity starts false, so Physics.Step does not drop the wheels until
		// something turns it on, though as rigidbodies they still count as movers in the trigger
		// checks.
		foreach( GameObject wheel in new GameObject[] { mb.front, mb.back } ) {
			Box( wheel, 0.3f, 1, 0.6f, false );
			wheel.AddComponent<Rigidbody>();
		}
		ray_hit rh = Add<ray_hit>( mb.front );
		rh.flag = true;
		rh.enabled = false;
		mb.mater = Obj( "mater", 0, 1, 96 );
		mb.lamp = Lit( "lamp", 0, 1, 97, false );
		mb.spotLight = Lit( "spotLight", 0, 1, 97, false );
		// Print reports it as inactive until something activates it.
		bike.SetActive( false );

		// the player's scripts, as its Inspector holds them
		playerControl pc = Add<playerControl>( player );
		pc.PL = Lit( "PL", 0, 1.8f, 0, true );
		pc.CAM = cam;
		pc.enemy_face = face;
		pc.enemy_man = man;
		pc.enemy_oni = oni;
		pc.enemy_tonnel = tonnel;
		pc.enemy_dog_human = dog;
		pc.bike = bike;
		pc.bikeObj = bikeObj;
		pc.speed = 4;
		pc.gravity = 20;
		// All five start true; the enemy tests expect an enemy that leaves to clear its own flag
		// and leave the others set.
		pc.faceFlag = pc.manFlag = pc.oniFlag = pc.tonnelFlag = pc.dogHumanFlag = true;
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		Add<floorSensor>( player ).player = player;
		culling cull = Add<culling>( player );
		cull.flag = true;
		cull.bike = bike;
		cull.MAX_DIST = 30;
		// Every array field of culling gets a two-slot array of its element type, and every field
		// named inst_X gets a prefab named X, tagged nearObj.
		foreach( FieldInfo f in typeof( culling ).GetFields() ) {
			if( f.FieldType.IsArray ) f.SetValue( cull, Array.CreateInstance( f.FieldType.GetElementType(), 2 ) );
			if( f.Name.StartsWith( "inst_" ) ) f.SetValue( cull, Obj( f.Name.Substring( 5 ), 0, 0, 0, "nearObj" ).MakePrefab() );
		}
		string[] near = { "shrubA", "shrubB", "shrubC", "shrubD", "shrubE", "shrubF", "banbooA", "banbooB", "BG_treeA", "BG_treeB", "susuki", "tree_sugi_hi" };
		// Twelve nearObj objects at z 20, with x running from -44 up to 44 in steps of 8.
		for( int i = 0; i < near.Length; i++ ) Obj( near[i], i*8 - 44, 1, 20, "nearObj" );

		// items on the way (S) to the fence and the bike, doors (A), extras (W), lockers, tunnel event
		string[] items = { "item_battery", "item_plug", "item_OIL", "item_tire" };
		for( int i = 0; i < items.Length; i++ ) Trigger( items[i], "item", 0, 4 + 4*i );
		Trigger( "item_gasoline", "item", 0, 80 );
		string[] plain = { "door_oil", "door_plugA", "door_plugB" };
		// Doors door_0 to door_2 stand at x 4, 7 and 10 on z 0, each with its panel 0.8 further
		// along z.
		for( int i = 0; i < plain.Length; i++ ) Door( "door_" + i, 4 + 3*i, 0, Panel( plain[i], 4 + 3*i, 0.8f ) );
		door program = Door( "door_program", 14, 0, ProgramDoor( "door_prog", 14, 0.8f ) );
		program.program = true;
		door manDoor = Door( "door_man", 18, 0, Panel( "door_man_panel", 18, 0.8f ) );
		manDoor.flag = true;
		manDoor.enemy = man;
		// Thirteen triggers named "0" to "12", at x 0 and z -4 down to -28 in steps of 2.
		for( int i = 0; i < 13; i++ ) Trigger( "" + i, "omake", 0, -4 - 2*i );
		for( int i = 0; i < 2; i++ ) {
			// Lockers stand at x -46 with z -22 and -24.5, their panels 0.8 further toward -x;
			// both have yoshida as their enemy.
			door locker = Door( "door_locker" + i, -46, -22 - 2.5f*i, Panel( "locker" + i, -46.8f, -22 - 2.5f*i ) );
			locker.flag = true;
			locker.enemy = yoshida;
		}
		Add<event_tonnel>( Trigger( "event_tonnel", "door", -10, 50 ) ).enemy = tonnel;
		door fence = Door( "door_fence", 3.5f, 92, ProgramDoor( "fence", 3.5f, 92.8f ) );
		fence.program = fence.prog_destroy = fence.openExit = true;
		Box( Obj( "bike_spot", 0, 1, 92, "bike" ), 3, 2, 2, true );

		// the sensors that switch the area music, where playerControl's thresholds lie
		Box( Obj( "Maize_In_Out", 0, 1, -57, "sensor" ), 6, 2, 1, true );
		Box( Obj( "Maize_Sound_In", 0, 1, -68, "sensor" ), 6, 2, 1, true );
		Box( Obj( "Water_In_Out", -54, 1, 0, "sensor" ), 1, 2, 6, true );
		Box( Obj( "Water_Sound_In", -60, 1, 64, "sensor" ), 6, 2, 1, true );
		Box( Obj( "Water_Sound_Out", 0.2f, 1, -78, "sensor" ), 1, 2, 4, true );
		// Centred at z 16 with a 3 x 3 footprint, so a player at z 15 on x 0 overlaps it; the dog
		// tests expect it to stay without the tire, and also while the dog is close, and to be
		// gone once the dog has appeared.
		Box( Obj( "monster_Dog_human_AddBOX", 0, 1, 16, "sensor" ), 3, 2, 3, true );

		// scenery: a streamed map chunk, the water, smoke and a billboard
		culling_checker check = Add<culling_checker>( Obj( "map_checker", 0, 1, -60 ) );
		check.map = Obj( "map_chunk", 0, 1, -60 );
		check.MAX_DIST = 40;
		GameObject water = Obj( "water", -60, 0, 70 );
		water.AddComponent<Renderer>();
		waterAnim wa = Add<waterAnim>( water );
		wa.flag = true;
		wa.num = 1;
		GameObject puff = Obj( "smoke", 0, 0, 0 ).MakePrefab();
		Add<smoke>( puff ).LIMIT = 3;
		Add<smokeJene>( Obj( "smokeJene", 10, 1, 10 ) ).smoke = puff;
		Add<Bilboad>( Obj( "billboard", 5, 2, 5 ) );

		// Iterates a copy of the object list and skips untagged objects that have no script, so
		// untagged geometry such as the walls and door panels is left out.
		foreach( GameObject go in Engine.objects.ToArray() )
			if( go.tag != "Untagged" || go.GetComponent<MonoBehaviour>() != null )
				Engine.Log( "where: " + go.name + " " + go.transform.position );
	}
}
