/*
 * Test the gallery from the main menu: with only the gallery and the splash unlocked, the splash
 * picture opens and closes with Enter, while the locked first ending is refused.
 */
using Xunit;

public class GalleryTests
{
	[Fact]
	public void AnUnlockedPictureOpensAndClosesALockedOneIsRefused()
	{
		Game.toMainMenu( () => {
			PlayData.setUnlockFlag( UnlockID.GalleryMode, true );
			PlayData.setUnlockFlag( UnlockID.Gallery_Splash, true );
		} );
		Game.open( 3, SequenceID.Gallery );
		Game.input( "Enter" );					// the splash screen, unlocked
		Game.frames( 60 );
		Assert.Contains( "[Texture] /Application/res/system/sys_splash.png", Game.Output.ToString() );
		Assert.True( Game.picture() );
		Game.input( "Enter" );
		Game.frames( 60 );
		Assert.False( Game.picture() );

		Game.press( "Right" );					// the first ending, locked
		// The refusal shows as one more printing of error_01, counted before and after the press.
		int errors = Game.count( "error_01" );
		Game.press( "Enter" );
		Assert.Equal( errors + 1, Game.count( "error_01" ) );
		Assert.False( Game.picture() );
		Assert.DoesNotContain( "congratulations_01.png", Game.Output.ToString() );
		Game.input( "Back" );
		Game.until( SequenceID.MainMenu );
	}
}
