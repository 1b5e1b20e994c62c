/*
 * Drives the stage's motorbike ending through the Harness. The constructor loads the stage, hides
 * enemy_face, sets every part flag and exit on the player, places it at (0, 89) and plays half a
 * second with S. It then keeps the motorBike component of the player's bike. Each fact goes on
 * from that state and checks one outcome: clearing to the clear scene, crashing or falling to
 * GameOver, or a harmless stop.
 */
using UnityEngine;
using Xunit;

public class RideTests : Harness
{
	motorBike bike;

	public RideTests() {
		Load( "stage" );
		Obj( "enemy_face" ).SetActive( false );
		playerControl pc = Player;
		pc.plug = pc.oil = pc.tire = pc.gasoline = pc.exit = true;
		Place( "Player", 0, 89 );
		Play( "0.5 S" );
		bike = pc.bike.GetComponent<motorBike>();
	}

	[Fact]
	public void RideStartsSpeedsUpAndClearsPastTheTunnel() {
		Play( "1" );
		Assert.True( bike.flag );
		Assert.True( Obj( "lamp" ).light.enabled );
		Assert.Contains( "sound motorBike: SE_engine", Log );
		Assert.Null( Obj( "invisibleWall_tonnelA" ) );
		Play( "6" );
		// After seven seconds in all, speed is compared to 10 at one decimal place.
		Assert.Equal( 10, bike.speed, 1 );
		Assert.Contains( "Go to tunnel to escape!!", Gui );
		Play( "8" );
		Assert.True( bike.clear );
		Play( "6.1" );
		Assert.Equal( "clear", Engine.scene );
	}

	[Fact]
	public void SteeringIntoTheWallAtSpeedCrashes() {
		Play( "4" );
		// Four seconds of build-up before steering with D is the difference from the slow test
		// below, where the same wall only stops the bike.
		Play( "3 D" );
		Assert.True( bike.gameOver );
		Assert.Contains( "sound motorBike: SE_hit once", Log );
		Play( "4.1" );
		Assert.Equal( "GameOver", Engine.scene );
	}

	[Fact]
	public void LeavingTheRoadFallsToGameOver() {
		Play( "4" );
		Play( "4 A" );
		Assert.Equal( "GameOver", Engine.scene );
	}

	[Fact]
	public void SteeringIntoTheWallSlowlyOnlyStops() {
		Play( "1" );
		Play( "2 D" );
		// After only one second of speed-up, the wall sets speed to exactly 0, with no game over,
		// and the ride flag stays set.
		Assert.Equal( 0, bike.speed );
		Assert.False( bike.gameOver );
		Assert.True( bike.flag );
	}
}
