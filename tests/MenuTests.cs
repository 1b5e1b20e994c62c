/*
 * Checks the title menu, the extras gallery, and the game-over, clear and end-roll scenes by
 * pointing and clicking with typed lines, then reading GUI.drawn, the log, Engine.scene and
 * Engine.quit.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
	[Fact]
	public void TitleMenuSlidesInAnimatesAndStartsTheStage() {
		Load( "title" );
		// A line that cannot be read returns its error text and runs no frames: here one number
		// after mouse=, then letters after look=.
		Assert.Equal( "not two numbers: mouse=200", Program.Run( "0.1 mouse=200" ) );
		Assert.Equal( "not two numbers: look=a,b", Program.Run( "0.1 look=a,b" ) );
		Play( "0.6 mouse=0,0" );
		Assert.Contains( "startTex uv(0,0.8,1,0.2) (128,537.6,200,40)", Gui );
		Assert.Contains( "sound title: bgm", Log );
		Play( "0.3 mouse=200,210" );
		Assert.DoesNotContain( "startTex uv(0,0.8,", Gui );
		Play( "0.02 mouse=200,210 click" );
		Assert.Equal( "stage", Engine.scene );
	}

	[Fact]
	public void ExtrasGalleryShowsCollectedPicturesAndReturns() {
		// Thirteen characters, with '1' only at index 2; the gallery then shows picture/3 under
		// the label No,2, and non_picture for the entries marked 0.
		PlayerPrefs.SetString( "OMAKE", "0010000000000" );
		Load( "title" );
		Play( "0.6 mouse=200,50" );
		Play( "0.02 mouse=200,50 click" );
		Play( "1.1" );
		Assert.Contains( "sound title: BGM_caffe", Log );
		Assert.Contains( "\"OPEN FILE\"", Gui );
		Play( "0.02 mouse=200,130 click" );
		Assert.Contains( "texture/non_picture", Gui );
		// From No,0, two clicks at the right edge go through No,1 to No,2; a third moves on to
		// No,3, whose character is 0.
		Play( "0.02 mouse=1000,384 click" );
		Play( "0.02 mouse=1000,384 click" );
		Assert.Contains( "texture/picture/3", Gui );
		Assert.Contains( "\"No,2\"", Gui );
		Play( "0.02 mouse=1000,384 click" );
		Assert.Contains( "texture/non_picture", Gui );
		Play( "0.02 mouse=50,750 click" );
		Play( "0.02 mouse=50,750 click" );
		Play( "1.1" );
		Assert.Contains( "startTex", Gui );
		Assert.Contains( "sound title: bgm", Log );
	}

	[Fact]
	public void TitleEndQuitsAndTheGalleryWrapsAround() {
		Load( "title" );
		Play( "0.6 mouse=200,50" );
		Play( "0.02 mouse=200,50 click" );
		Play( "0.5" );
		Assert.Contains( "fadeTex (0,0,1024,768) alpha 0.5", Gui );
		Play( "0.6 mouse=200,130" );
		Play( "0.02 mouse=200,130 click" );
		// Left from No,0 wraps to No,12, and right from No,12 wraps back to No,0, thirteen entries
		// in all.
		Play( "0.02 mouse=30,384 click" );
		Assert.Contains( "\"No,12\"", Gui );
		Play( "0.02 mouse=1000,384 click" );
		Assert.Contains( "\"No,0\"", Gui );
		Load( "title" );
		Play( "0.6 mouse=200,130" );
		Play( "0.02 mouse=200,130 click" );
		Assert.True( Engine.quit );
	}

	[Fact]
	public void GameOverAnimatesThenFadesToTitle() {
		Load( "GameOver" );
		Play( "0.1" );
		Assert.Contains( "gameOverTex uv(0,0.25,1,0.25)", Gui );
		Play( "7" );
		Assert.Equal( "GameOver", Engine.scene );
		// At 7.1 s the music has faded to about 0.6 and the scene is still GameOver; by 10.2 s the
		// title is loaded.
		Assert.InRange( Get<AudioSource>( "gameOver" ).volume, 0.55f, 0.65f );
		Play( "3.1" );
		Assert.Equal( "title", Engine.scene );
	}

	[Fact]
	public void ClearRollsNineLinesThenQuits() {
		Load( "clear" );
		Play( "0.1" );
		Assert.Contains( "BG (0,0,1024,768)", Gui );
		Assert.Contains( "企画", Gui );
		Play( "4" );
		Assert.Contains( "3DCG : Renvavo", Gui );
		Play( "29" );
		Assert.Contains( "THE END", Gui );
		Assert.False( Engine.quit );
		// THE END shows by 33.1 s, and the scene quits by 40.2 s.
		Play( "7.1" );
		Assert.True( Engine.quit );
	}

	[Fact]
	public void EndRollFliesTheCastAndStaffThenLoadsTitle() {
		Load( "endroll" );
		Play( "6" );
		Assert.Contains( "CAST", Gui );
		Play( "0.1 G" );
		Assert.Equal( "endroll", Engine.scene );
		Play( "7" );
		Assert.Contains( "Stalker", Gui );
		Play( "40" );
		Assert.Contains( "Thank you for playing!!", Gui );
		Play( "55" );
		Assert.Equal( "title", Engine.scene );
	}

	[Fact]
	public void EndRollSkipsOnlyPastTheThirdPoint() {
		Load( "endroll" );
		Play( "9" );
		Assert.DoesNotContain( "skipTex", Gui );
		// G does nothing at 9.1 s, before skipTex is drawn; at 14.1 s skipTex is shown and G loads
		// the title.
		Play( "0.1 G" );
		Assert.Equal( "endroll", Engine.scene );
		Play( "5" );
		Assert.Contains( "skipTex", Gui );
		Play( "0.1 G" );
		Assert.Equal( "title", Engine.scene );
	}
}
