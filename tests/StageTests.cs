/*
 * Plays the main stage on foot through the Harness, with each fact starting from a freshly loaded
 * stage. The facts cover walking, looking, floor sounds and pause, and the respawn after falling.
 * They also cover the flashlight battery and the dark ending, collecting bike parts and opening
 * the fence to the bike, and door animations and the program door. Saved extras and the area music
 * chosen by Smode are checked last.
 */
using UnityEngine;
using Xunit;

public class StageTests : Harness
{
	public StageTests() { Load( "stage" ); }

	[Fact]
	public void WalkAndLookMovesOnTheFloorAndPauses() {
		// In the same step, look=2,1 leaves PlayerCam pitched at 310 degrees, while the player
		// stays at height 1 and ends 3 to 4.1 units from (0, 1, 0).
		Play( "1 W look=2,1" );
		Vector3 p = Obj( "Player" ).transform.position;
		Assert.InRange( p.y, 0.99f, 1.01f );
		Assert.InRange( Vector3.Distance( p, new Vector3( 0, 1, 0 ) ), 3, 4.1f );
		Assert.NotEqual( 0, p.x );
		Assert.Equal( 310, Obj( "PlayerCam" ).transform.eulerAngles.x, 1 );
		Assert.Contains( "sound Player: SE_wood once", Log );
		Place( "Player", 10, 0 );
		// Clearing the log lets the next check see only the glass step sound heard at x = 10.
		Engine.log.Clear();
		Play( "1 W" );
		Assert.Contains( "sound Player: SE_glass once", Log );
		// A short P press stops movement, so a W walk leaves the position unchanged; a second
		// press lets walking move the player again.
		Play( "0.02 P" );
		p = Obj( "Player" ).transform.position;
		Play( "1 W" );
		Assert.Equal( p, Obj( "Player" ).transform.position );
		Play( "0.02 P" );
		Play( "1 W" );
		Assert.NotEqual( p, Obj( "Player" ).transform.position );
	}

	[Fact]
	public void FallingBelowTheWorldPutsThePlayerBackHigh() {
		Obj( "Player" ).transform.position = new Vector3( 0, -25, 0 );
		// A single 0.02 step below the world moves the player to y = 38, and three more seconds
		// bring it back to standing height.
		Play( "0.02" );
		Assert.Equal( 38, Obj( "Player" ).transform.position.y );
		Play( "3" );
		Assert.InRange( Obj( "Player" ).transform.position.y, 0.99f, 1.01f );
	}

	[Fact]
	public void BatteryRunsDownThenTheDarkEndsInGameOver() {
		Obj( "enemy_face" ).SetActive( false );
		// With enemy_face inactive, power falls to 118 in 2.1 seconds, and the battery icon uses
		// uv(0,0,0.5,0.5).
		Play( "2.1" );
		Assert.Equal( 118, Player.power );
		Assert.Contains( "batteryTex uv(0,0,0.5,0.5)", Gui );
		// At power 1 the battery runs out within 1.1 seconds: PL goes dark and death is set. Then
		// 22 seconds later mode is 4 and faceTex is drawn, and one more second loads GameOver.
		Player.power = 1;
		Play( "1.1" );
		Assert.False( Obj( "PL" ).light.enabled );
		Assert.True( Player.death );
		Assert.Contains( "batteryTex uv(0,0.5,0.5,0.5)", Gui );
		Play( "22" );
		Assert.Equal( 4, Player.mode );
		Assert.Contains( "faceTex", Gui );
		Play( "1" );
		Assert.Equal( "GameOver", Engine.scene );
	}

	[Fact]
	public void SpareBatteryRefillsAndRelightsInTheDark() {
		Play( "1 S" );
		Assert.Equal( 1, Player.battery );
		Assert.Contains( "batteryTex uv(0.5,0,0.5,0.5) (60,8,32,32)", Gui );
		// A held spare battery is used when power runs out, restoring it to 120. A second run-out
		// with none left sets death.
		Player.power = 1;
		Play( "1" );
		Assert.Equal( 0, Player.battery );
		Assert.Equal( 120, Player.power );
		Player.power = 1;
		Play( "1" );
		Assert.True( Player.death );
		// Spawning yoshida's item at (0, 1, 6) and walking S picks it up: death clears, PL
		// relights and the clone is gone.
		Object.Instantiate( Get<yoshidaAI>( "yoshida" ).item, new Vector3( 0, 1, 6 ), Quaternion.identity );
		Play( "0.5 S" );
		Assert.False( Player.death );
		Assert.True( Obj( "PL" ).light.enabled );
		Assert.Null( Obj( "item_battery(Clone)" ) );
	}

	[Fact]
	public void BikePartsAreKeptThenTheFenceOpensTheEscape() {
		// Twenty-three seconds of S collects all four parts and plays both enemy voices. The fence
		// message still shows because exit only becomes true in the A step.
		Play( "23 S" );
		playerControl pc = Player;
		Assert.True( pc.plug && pc.oil && pc.tire && pc.gasoline );
		Assert.DoesNotContain( "checkTex", Gui );
		Assert.Contains( "sound enemy_oni: voice", Log );
		Assert.Contains( "sound enemy_dog_human: voice", Log );
		Assert.Contains( "Oil is OK!", Gui );
		Assert.Contains( "You don't still open a fence door!", Gui );
		Play( "1 A" );
		Assert.True( pc.exit );
		Assert.Null( Obj( "door_fence" ) );
		// After the fence opens, D and a short wait switch to the bike: the motorBike object and
		// bike_cam are enabled and playerControl is disabled.
		Play( "1 D" );
		Play( "1.1" );
		Assert.True( Obj( "motorBike" ).activeSelf );
		Assert.True( Obj( "bike_cam" ).camera.enabled );
		Assert.False( pc.enabled );
	}

	[Fact]
	public void DoorsPlayTheirAnimationAndTheProgramDoorSwings() {
		Play( "4 A" );
		Play( "1" );
		Assert.Contains( "animation door_oil: default", Log );
		Assert.Contains( "sound Player: SE_door1 once", Log );
		Assert.Contains( "sound Player: SE_door_plug1 once", Log );
		Assert.Null( Obj( "door_0" ) );
		Assert.Contains( "sound door_prog: SE_open once", Log );
		Assert.Contains( "sound door_prog: SE_close once", Log );
		Assert.NotNull( Obj( "door_program" ) );
		// door_prog ends at a y angle of 100 after both its open and close sounds, while
		// door_program stays in the scene.
		Assert.Equal( 100, Obj( "door_prog" ).transform.eulerAngles.y, 1 );
	}

	[Fact]
	public void ProgramDoorOpensToItsAngleAndWaitsForThePlayerToLeave() {
		Place( "Player", 12, 0 );
		// While the player stays near, the door holds at 180 with no close sound; walking off with
		// D lets it close back to 100.
		Play( "0.5 A" );
		Play( "0.5" );
		Assert.Equal( 180, Obj( "door_prog" ).transform.eulerAngles.y, 1 );
		Assert.DoesNotContain( "SE_close", Log );
		Play( "1 D" );
		Play( "0.5" );
		Assert.Contains( "sound door_prog: SE_close once", Log );
		Assert.Equal( 100, Obj( "door_prog" ).transform.eulerAngles.y, 1 );
	}

	[Fact]
	public void ExtrasAreFlaggedSavedAndGone() {
		// Emptying OMAKE first makes the saved string depend only on this run, where collecting
		// extra 0 sets the first of thirteen characters.
		PlayerPrefs.SetString( "OMAKE", "" );
		Play( "1.1 W" );
		Assert.Equal( "1000000000000", PlayerPrefs.GetString( "OMAKE" ) );
		Assert.Contains( "Debug.Log: 1000000000000", Log );
		Assert.Contains( "sound Player: SE_omake once", Log );
		Assert.Null( Obj( "0" ) );
	}

	[Fact]
	public void AreaMusicFollowsTheMaizeSensors() {
		Place( "Player", 0, -55 );
		Play( "1 W" );
		Assert.Equal( 1, Player.Smode );
		// Volume is expected to follow (68.08 + z) / 11; for example, z = -57.08 gives 11 / 11 =
		// 1.
		Assert.Equal( ( 68.08f + Obj( "Player" ).transform.position.z )/11, Player.audio.volume, 3 );
		Play( "3.5 W" );
		Assert.Equal( 2, Player.Smode );
		Assert.Equal( "BGM_cave", Player.audio.clip.name );
		Play( "2 S" );
		Assert.Equal( 1, Player.Smode );
		Assert.Equal( "BGM_forest", Player.audio.clip.name );
	}

	[Fact]
	public void AreaMusicFollowsTheWaterSensors() {
		Place( "Player", -52, 0 );
		// Crossing with D sets Smode 3 and going back with A returns it to 0. The later places
		// reach mode 4 with BGM_waterLand, then forest music at full volume.
		Play( "1 D" );
		Assert.Equal( 3, Player.Smode );
		Play( "1 A" );
		Assert.Equal( 0, Player.Smode );
		Place( "Player", -60, 62 );
		Play( "1 S" );
		Assert.Equal( 4, Player.Smode );
		Assert.Equal( "BGM_waterLand", Player.audio.clip.name );
		Place( "Player", -2, -78 );
		Play( "1 A" );
		Assert.Equal( 0, Player.Smode );
		Assert.Equal( "BGM_forest", Player.audio.clip.name );
		Assert.Equal( 1, Player.audio.volume );
	}
}
