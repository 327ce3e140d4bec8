/*
 * Drives the game from its main menu with simulated input and checks which screen each step
 * reaches. Each "Down" moves one entry, with two frames between presses so each press registers.
 * The music test restarts background music directly, then reads the player's volume through
 * private fields.
 */
using System.Reflection;
using Sce.PlayStation.Core.Audio;
using Xunit;

public class MainMenuTests
{
	[Theory]
	[InlineData( 0, SequenceID.StageSelect )]
	[InlineData( 1, SequenceID.Setup )]
	[InlineData( 2, SequenceID.Shop )]
	public void EachEntryReachesItsScreen( int down, SequenceID screen )
	{
		Game.toMainMenu();
		// With down at 2, two presses pass Setup and land on Shop.
		for( int i = 0; i < down; i++ ) {
			Game.input( "Down" );
			Game.frames( 2 );
		}
		Game.input( "Enter" );
		Game.until( screen );
	}

	[Fact]
	public void BackReturnsToTheTitle()
	{
		Game.toMainMenu();
		Game.input( "Back" );
		Game.until( SequenceID.Title );
	}

	[Fact]
	public void TheGalleryIsRefusedWhileLocked()
	{
		Game.toMainMenu();
		Game.input( "touch 200 480" );
		Game.frames( 30 );
		// A locked entry must leave the menu showing after thirty frames.
		Assert.Equal( SequenceID.MainMenu, Game.sequenceID );
		// Up then Enter reaching Shop shows the touch moved the cursor just below it.
		Game.input( "Up" );
		Game.frames( 2 );
		Game.input( "Enter" );
		Game.until( SequenceID.Shop );
	}

	[Fact]
	public void TheMenuMusicStoppedAndPlayedAgainIsHeard()
	{
		Game.toMainMenu();
		// as a story script's Sound_BgmStop and Sound_BgmPlay do
		TelvefenSoundMan.stopBgmAll( 0f );
		TelvefenSoundMan.playBgm( 0, 1f, true );
		Game.frames( 30 );
		Assert.True( TelvefenSoundMan.isPlayingBgmAll() );
		// Volume above zero shows the music is audible, not only flagged as playing.
		Assert.True( bgmPlayer().Volume > 0 );
	}

	private static BgmPlayer bgmPlayer()
	{
		const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
		// The field is static, so no instance is passed.
		var man = typeof( TelvefenSoundMan ).GetField( "m_List_Bgm", flags ).GetValue( null );
		var slot = ( (TelvefenSoundPlayer[])typeof( TelvefenSoundPlayerMan ).GetField( "m_List", flags ).GetValue( man ) )[0];
		return (BgmPlayer)typeof( TelvefenBgmPlayer ).GetField( "m_BgmPlayer", flags ).GetValue( slot );
	}
}
