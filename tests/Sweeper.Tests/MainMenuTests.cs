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
		// The touch lands while the gallery is locked, so the sequence must stay MainMenu; the
		// later Up and Enter show the menu still takes input.
		Game.input( "touch 200 480" );
		Game.frames( 30 );
		Assert.Equal( SequenceID.MainMenu, Game.sequenceID );
		Game.input( "Up" );
		Game.frames( 2 );
		Game.input( "Enter" );
		Game.until( SequenceID.Shop );
	}
}
