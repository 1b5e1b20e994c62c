/*
 * Drives the stage scene through the harness to check when the enemies appear, where they go and
 * when they catch the player. xUnit builds a new instance for each test, so the constructor
 * reloads "stage" every time. It also switches enemy_face off, so its timed appearance runs only
 * in the tests that switch it back on. Tests move the player with Place, run frames with typed
 * lines, then check x and z positions, Log lines, flags and the loaded scene.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Harness
{
	GameObject face;

	public EnemyTests() {
		Load( "stage" );
		face = Obj( "enemy_face" );
		face.SetActive( false );
	}

	static Vector3 At( string name ) { return Obj( name ).transform.position; }

	/// <summary>
	/// Compares only x and z, so a test need not know how high a body stands; the default tolerance
	/// is 0.5.
	/// </summary>
	static void Near( float x, float z, Vector3 p, float within = 0.5f ) {
		Assert.InRange( Vector3.Distance( new Vector3( x, 0, z ), new Vector3( p.x, 0, p.z ) ), 0, within );
	}

	[Fact]
	public void OniAppearsWithItsVoiceHuntsAndCatches() {
		Place( "Player", 0, 78.4f );
		Play( "0.2 S" );
		Assert.Contains( "sound enemy_oni: voice", Log );
		Near( -59.8f, 66.7f, At( "enemy_oni" ) );
		Place( "Player", -50, 58 );
		Play( "2" );
		// A 2-tall controller standing on a floor whose top is at 0 has its centre at y 1.
		Assert.InRange( At( "enemy_oni" ).y, 0.99f, 1.01f );
		Play( "10" );
		Assert.Equal( "GameOver", Engine.scene );
	}

	[Fact]
	public void YoshieAppearsFarthestAfterTenSecondsAndHunts() {
		face.SetActive( true );
		// The flag is still false at 9.9 s and true by 10.1 s, so Yoshie appears between the two.
		Play( "9.9" );
		Assert.False( Get<AI_yoshie>( "enemy_face" ).flag );
		Play( "0.2" );
		Assert.True( Get<AI_yoshie>( "enemy_face" ).flag );
		Near( -44.8f, 44.8f, At( "enemy_face" ), 1 );
		Place( "Player", 0, 6.4f );
		Play( "0.3 S" );
		Near( 8.2f, -36.48f, At( "enemy_face" ), 2 );
		Play( "20" );
		Assert.Contains( "scene loaded: GameOver", Log );
	}

	[Fact]
	public void YoshieUsesAllFourSpawnPointsAndLeavesAfterFiveStuckSeconds() {
		face.SetActive( true );
		AI_yoshie yoshie = Get<AI_yoshie>( "enemy_face" );
		yoshie.flag = true;
		bool fourth = false;
		// Up to thirty tries, each putting her at y -30 and running one 0.02 step, until she
		// stands above 13, the height this test takes as the fourth spawn point.
		for( int i = 0; i < 30 && !fourth; i++ ) {
			face.transform.position = new Vector3( 0, -30, 0 );
			Play( "0.02" );
			fourth = At( "enemy_face" ).y > 13;
		}
		Assert.True( fourth );
		face.transform.position = new Vector3( 0, 1, -20 );
		// With speed 0 she cannot move: she is still within 0.5 of (0, -20) after 4.5 s, but at
		// least 5 away after 6 s.
		yoshie.speed = 0;
		Play( "4.5" );
		Near( 0, -20, At( "enemy_face" ) );
		Play( "1.5" );
		Assert.InRange( Vector3.Distance( new Vector3( 0, 1, -20 ), At( "enemy_face" ) ), 5, 100 );
	}

	[Fact]
	public void EnemiesSeeAPlayerAboveWhomTheirRayFallsShort() {
		Get<enemy_oni>( "enemy_oni" ).On();
		Get<enemy_tonnel>( "enemy_tonnel" ).flag = true;
		Get<enemy_dog_human>( "enemy_dog_human" ).On();
		Get<enemy_dog_human>( "enemy_dog_human" ).mode = 1;
		foreach( string name in new string[] { "enemy_oni", "enemy_tonnel", "enemy_dog_human" } ) {
			Obj( name ).transform.position = new Vector3( 0, 1, 0 );
			Obj( name ).transform.eulerAngles = Vector3.zero;
			// The player is 4 units toward -x and 8 above the enemy at (0, 1, 0); after one frame
			// the enemy's yaw must lie between 350 and 359.
			Obj( "Player" ).transform.position = new Vector3( -4, 9, 0 );
			Play( "0.02" );
			Assert.InRange( Obj( name ).transform.eulerAngles.y, 350, 359 );
			Obj( name ).transform.position = new Vector3( -60, 1, -78 );
		}
		face.SetActive( true );
		face.transform.position = new Vector3( 0, 1, 0 );
		Obj( "Player" ).transform.position = new Vector3( -4, 9, 0 );
		AI_yoshie yoshie = Get<AI_yoshie>( "enemy_face" );
		yoshie.player = Obj( "Player" );
		yoshie.px = -4;
		Assert.False( yoshie.CheckRayHit() );
		yoshidaAI yoshida = Get<yoshidaAI>( "yoshida" );
		yoshida.transform.position = new Vector3( 0, 1, 0 );
		yoshida.mx = yoshida.my = yoshida.py = 0;
		yoshida.px = -4;
		Assert.False( yoshida.CheckRayHit() );
	}

	[Fact]
	public void DogTurnsAroundForItsWholeRandomTimeWhileThePlayerIsHidden() {
		enemy_dog_human dog = Get<enemy_dog_human>( "enemy_dog_human" );
		dog.On();
		dog.transform.position = new Vector3( -54, 1, 85 );
		Place( "Player", -48, 85 );
		dog.mode = 2;
		dog.speed = 0;
		// With speed 0 and rand 2, the dog keeps mode 2 at 1.5 s and is back in mode 1 by 2.1 s.
		dog.rand = 2;
		Play( "1.5" );
		Assert.Equal( 2, dog.mode );
		Play( "0.6" );
		Assert.Equal( 1, dog.mode );
	}

	[Fact]
	public void StrangerLooksThenRushesAndLeaves() {
		Place( "Player", 16, 0 );
		Play( "0.5 A" );
		enemy_man man = Get<enemy_man>( "enemy_man" );
		Assert.True( man.flag );
		Play( "0.5" );
		// To one decimal place it is still at x 26 after 1 s; it is between 16 and 24 after 2 s
		// and gone at 6.6 s.
		Assert.Equal( 26, At( "enemy_man" ).x, 1 );
		Play( "1" );
		Assert.InRange( At( "enemy_man" ).x, 16, 24 );
		Play( "4.6" );
		Assert.Null( Obj( "enemy_man" ) );
		Assert.False( Player.manFlag );
	}

	[Fact]
	public void TunnelEventFreezesSwapsCamerasThenTheStalkerHunts() {
		Place( "Player", -10, 48 );
		Play( "0.5 S" );
		Assert.Equal( 0, Player.mode );
		Assert.True( Obj( "event_cam_tonnel" ).camera.enabled );
		Assert.False( Obj( "PlayerCam" ).camera.enabled );
		Near( -45.7f, 84.4f, At( "enemy_tonnel" ) );
		Assert.Contains( "animation enemy_tonnel: enemy_tonnel_find", Log );
		Play( "5" );
		Assert.Equal( 1, Player.mode );
		Assert.True( Obj( "PlayerCam" ).camera.enabled );
		Assert.Contains( "animation enemy_tonnel: enemy_tonnel_walk", Log );
		Play( "15" );
		Assert.Contains( "scene loaded: GameOver", Log );
	}

	[Fact]
	public void EnemiesLeaveAfterTheirTimeAndClearTheirFlags() {
		Get<enemy_oni>( "enemy_oni" ).On();
		// Each timer sits just short of where that enemy leaves, so 5.2 s is enough for all three,
		// while Yoshie's and the stranger's flags stay set.
		Get<enemy_oni>( "enemy_oni" ).timer = 239.9f;
		Get<enemy_tonnel>( "enemy_tonnel" ).On();
		Get<enemy_tonnel>( "enemy_tonnel" ).timer = 179.9f;
		Get<enemy_dog_human>( "enemy_dog_human" ).On();
		Get<enemy_dog_human>( "enemy_dog_human" ).mode = 1;
		Get<enemy_dog_human>( "enemy_dog_human" ).timer = 299;
		Play( "5.2" );
		Assert.Null( Obj( "enemy_oni" ) );
		Assert.Null( Obj( "enemy_tonnel" ) );
		Assert.Null( Obj( "enemy_dog_human" ) );
		Assert.False( Player.oniFlag || Player.tonnelFlag || Player.dogHumanFlag );
		Assert.True( Player.faceFlag && Player.manFlag );
	}

	[Fact]
	public void DogSensorWaitsForTheTireAndDistance() {
		// The sensor at z 16 spans z 14.5 to 17.5, so a player at z 15 is inside it; it must
		// remain both without the tire and, with the tire, while the dog stands 10 units away.
		Place( "Player", 0, 15 );
		Play( "1 W" );
		Assert.NotNull( Obj( "monster_Dog_human_AddBOX" ) );
		Player.tire = true;
		Get<enemy_dog_human>( "enemy_dog_human" ).On();
		Obj( "enemy_dog_human" ).transform.position = new Vector3( 0, 1, 5 );
		Place( "Player", 0, 15 );
		Play( "1 W" );
		Assert.NotNull( Obj( "monster_Dog_human_AddBOX" ) );
	}

	[Fact]
	public void DogHumanAppearsDashesRebootsAndCatches() {
		Place( "Player", 0, 14 );
		Play( "0.3 S" );
		Near( 12.6f, -42.9f, At( "enemy_dog_human" ) );
		Play( "1.5" );
		Assert.Contains( "animation enemy_dog_human: dash", Log );
		Play( "0.8 S" );
		Near( 40.8f, -20.4f, At( "enemy_dog_human" ), 1 );
		Assert.Null( Obj( "monster_Dog_human_AddBOX" ) );
		Play( "20" );
		Assert.Equal( "GameOver", Engine.scene );
	}

	[Fact]
	public void YoshidaRattlesWalksOutBowsAndLeavesABattery() {
		// The player stands next to the first locker at (-46, -22), then next to the second at z
		// -24.5, holding D each time.
		Place( "Player", -44, -22 );
		Play( "0.5 D" );
		Assert.Contains( "sound yoshida_san: SE_locker (loop)", Log );
		Place( "Player", -44, -24.5f );
		Play( "0.6 D" );
		Assert.Contains( "animation yoshida_san: yoshida_walk", Log );
		Play( "2.5" );
		Assert.Contains( "animation yoshida_san: yoshida_rei", Log );
		Assert.Equal( 3, Get<yoshidaAI>( "yoshida" ).mode );
		Play( "5" );
		Assert.Null( Obj( "yoshida" ) );
		Assert.NotNull( Obj( "item_battery(Clone)" ) );
	}
}
