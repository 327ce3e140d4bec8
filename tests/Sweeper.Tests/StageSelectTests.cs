/*
 * Picks stages and difficulties on the stage select and checks which stage, map and difficulty the
 * main game starts with.
 */
using Xunit;

public class StageSelectTests
{
	[Fact]
	public void TheFirstStageOnNormalIsPlayed()
	{
		Game.toMainMenu();
		Game.open( 0, SequenceID.StageSelect );
		Game.press( "Enter", "Enter" );			// stage 1-1, Normal
		Game.until( SequenceID.MainGame );
		Assert.Equal( StageID.S1A1, PlayData.getStageID() );
		Assert.Equal( MapID.S1A1P1, PlayData.getMapID() );
		Assert.Equal( DifficultyType.Normal, PlayData.getDifficultyType() );
	}

	/// <summary>
	/// R switches to Hard only once S1A1 has a Normal rank and progress has moved past it.
	/// Otherwise R changes nothing and Normal is played.
	/// </summary>
	[Theory]
	[InlineData( false, DifficultyType.Normal )]
	[InlineData( true, DifficultyType.Hard )]
	public void HardCanBeChosenOnceTheStageIsClearedOnNormal( bool cleared, DifficultyType played )
	{
		Game.toMainMenu( () => {
			if( cleared ) {
				PlayData.setResultRank( StageID.S1A1, DifficultyType.Normal, ResultRank.RankB );
				PlayData.setStageProgress( StageID.S1A2 );
			}
		} );
		Game.open( 0, SequenceID.StageSelect );
		Game.press( "Enter", "R", "Enter" );	// stage 1-1, Hard if it is open
		Game.until( SequenceID.MainGame );
		Assert.Equal( StageID.S1A1, PlayData.getStageID() );
		Assert.Equal( played, PlayData.getDifficultyType() );
	}

	[Fact]
	public void TheListEndsAtTheLastOpenStage()
	{
		Game.toMainMenu( () => PlayData.setStageProgress( StageID.S1A2 ) );
		Game.open( 0, SequenceID.StageSelect );
		// With S1A2 the last open stage, the second Down has nowhere to go, so Enter still picks
		// S1A2.
		Game.press( "Down", "Down", "Enter", "Enter" );
		Game.until( SequenceID.MainGame );
		Assert.Equal( StageID.S1A2, PlayData.getStageID() );
	}
}
