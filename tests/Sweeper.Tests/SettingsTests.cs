/*
 * Drives the menus after the title through the game's own input. The config screen changes BGM
 * volume and language and writes common.bin on leaving, the credits return to the title, and a
 * minimized game holds still until Enter.
 */
using System.IO;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void ConfigSavesTheVolumeAndTheLanguageForTheNextStart()
	{
		Game.toFileMenu();
		// Three held Downs from the file menu reach the row where Enter opens Config and Right
		// then Enter opens the credits.
		Game.input( "hold Down 2" );
		Game.input( "hold Down 2" );
		Game.input( "hold Down 2" );
		Game.input( "Enter" );
		Game.until( SequenceID.Config );
		Game.frames( 30 );
		float volume = ConfigData.m_Volume_Bgm;
		Game.input( "Left" );
		Game.frames( 2 );
		for( int i = 0; i < 3; i++ ) {
			Game.input( "Down" );
			Game.frames( 2 );
		}
		Game.input( "Right" );
		Game.frames( 60 );
		Game.input( "Enter" );
		Game.frames( 60 );
		// Read before Back, so the inequality below shows that leaving Config writes the file.
		var before = File.ReadAllBytes( "/Documents/common.bin" );
		Game.input( "Back" );
		Game.until( SequenceID.Title );
		Assert.True( ConfigData.m_Volume_Bgm < volume );
		Assert.NotEqual( before, File.ReadAllBytes( "/Documents/common.bin" ) );

		// The language must come back from common.bin on the next start.
		Game.start( false );
		Game.until( SequenceID.Title );
		Assert.Equal( LanguageID.jp, ConfigData.getLanguageID() );
		Assert.Contains( "logo_title_jp.png", Game.Output.ToString() );
	}

	[Fact]
	public void CreditsReturnToTheTitle()
	{
		Game.toFileMenu();
		Game.input( "hold Down 2" );
		Game.input( "hold Down 2" );
		Game.input( "hold Down 2" );
		Game.input( "Right" );
		Game.input( "Enter" );
		Game.until( SequenceID.Credit );
		Game.frames( 60 );
		Game.input( "Enter" );
		Game.until( SequenceID.Title );
	}

	[Fact]
	public void MinimizeStopsTheGameUntilEnter()
	{
		Game.start();
		Game.until( SequenceID.Signature );
		Game.input( "minimize" );
		Game.frames( 300 );
		Assert.Equal( SequenceID.Signature, Game.sequenceID );
		Game.input( "Enter" );
		Game.until( SequenceID.Title, 200 );
	}
}
