/*
 * Checks the stage's distance-driven scenery. Prefabs tagged nearObj are spawned near the player
 * and removed as it walks away; a map chunk is active only within range. The water's bump map
 * animates, smoke puffs rise and expire, and billboards turn toward PlayerCam. The constructor
 * only loads the stage, so each fact starts from the initial scene.
 */
using System;
using UnityEngine;
using Xunit;

public class SceneryTests : Harness
{
	public SceneryTests() { Load( "stage" ); }

	/// <summary>
	/// Matches names exactly, so only instances carrying Unity's (Clone) suffix are counted, not an
	/// object named without it.
	/// </summary>
	static int Count( string name ) { return Array.FindAll( GameObject.FindGameObjectsWithTag( "nearObj" ), g => g.name == name ).Length; }

	[Fact]
	public void CullingPutsPrefabsBackNearThePlayerAndRemovesThemBeyond() {
		Play( "0.4" );
		Assert.Null( Obj( "shrubA" ) );
		Assert.Equal( 1, Count( "shrubD(Clone)" ) );
		Assert.Equal( 1, Count( "BG_treeA(Clone)" ) );
		Assert.Equal( 0, Count( "shrubC(Clone)" ) );
		// Six nearObj objects are live at the start. Three seconds of W leaves none, and backing
		// up with S brings shrubD back.
		Assert.Equal( 6, GameObject.FindGameObjectsWithTag( "nearObj" ).Length );
		Play( "3 W" );
		Assert.Empty( GameObject.FindGameObjectsWithTag( "nearObj" ) );
		Play( "3.5 S" );
		Assert.Equal( 1, Count( "shrubD(Clone)" ) );
	}

	[Fact]
	public void MapChunkIsActiveOnlyWithinItsDistance() {
		GameObject chunk = Obj( "map_chunk" );
		Play( "1.3" );
		Assert.False( chunk.activeSelf );
		// The chunk is inactive at the start and becomes active only after six seconds of walking
		// W closes the distance.
		Play( "6 W" );
		Play( "1.3" );
		Assert.True( chunk.activeSelf );
	}

	[Fact]
	public void WaterCyclesSmokeRisesAndTheBillboardFacesTheCamera() {
		Play( "0.2" );
		Assert.Equal( "texture/ocean/1", Get<Renderer>( "water" ).material.textures["_BumpMap"].name );
		// Pushing num to 48 still leaves the bump map on texture/ocean/1 after the next step.
		Get<waterAnim>( "water" ).num = 48;
		Play( "0.2" );
		Assert.Equal( "texture/ocean/1", Get<Renderer>( "water" ).material.textures["_BumpMap"].name );
		Play( "1" );
		GameObject puff = Obj( "smoke(Clone)" );
		Assert.InRange( puff.transform.position.y, 1.1f, 1.3f );
		Assert.True( puff.transform.localScale.x > 1 );
		Vector3 toCam = ( Obj( "PlayerCam" ).transform.position - puff.transform.position ).normalized;
		// Adding 1 before the two-decimal comparison checks that forward differs from the
		// direction to the camera by close to zero.
		Assert.Equal( 1, ( puff.transform.forward - toCam ).magnitude + 1, 2 );
		Vector3 toPlayerCam = ( Obj( "PlayerCam" ).transform.position - Obj( "billboard" ).transform.position ).normalized;
		Assert.Equal( 1, ( Obj( "billboard" ).transform.forward - toPlayerCam ).magnitude + 1, 2 );
		Play( "3" );
		Assert.DoesNotContain( puff, Engine.objects );
		// By now the first puff has been destroyed, while between 14 and 16 newer puffs are alive.
		Assert.InRange( Engine.objects.FindAll( g => g.name == "smoke(Clone)" ).Count, 14, 16 );
	}
}
