/*
 * Drives the game through its logo, title and file menu by feeding frames and named inputs, then
 * checks the current sequence and the save data. Each test starts a fresh game or goes straight to
 * the file menu. Some first write a started file, so the menu finds slot 0 as a game already in
 * progress.
 */
using System.IO;
using Xunit;

public class TitleTests
{
	[Fact]
	public void EnterSkipsThePublisherLogo()
	{
		Game.start();
		Game.until( SequenceID.Signature );
		Game.frames( 50 );
		Game.input( "Enter" );
		Game.until( SequenceID.Title, 40 );
	}

	[Fact]
	public void ThePublisherLogoEndsByItselfAfterTwoSeconds()
	{
		Game.start();
		Game.until( SequenceID.Signature );
		// Checks that the logo is still showing 120 frames in, before waiting for the title.
		Game.frames( 120 );
		Assert.Equal( SequenceID.Signature, Game.sequenceID );
		Game.until( SequenceID.Title, 100 );
	}

	[Fact]
	public void ANewFileStartsANewGameWithThePrologue()
	{
		Game.toFileMenu();
		Game.input( "Enter" );
		Game.until( () => Game.sequenceID == SequenceID.MainGame );
		Assert.Equal( MapID.Home, PlayData.getMapID() );
		Assert.True( PlayData.isEnableBootEvent( EventVariableID.Prologue ) );
	}

	[Fact]
	public void AFileWhosePrologueIsDoneOpensTheMainMenu()
	{
		Game.start();
		Game.writeStartedFile();
		Game.toFileMenu( false );
		Game.input( "Enter" );
		Game.until( SequenceID.MainMenu );
		Assert.False( PlayData.isNewGame() );
	}

	[Theory]
	[InlineData( "Triangle" )]
	[InlineData( "touch 480 88 80" )]
	public void DeletingAFileResetsIt( string how )
	{
		Game.start();
		Game.writeStartedFile();
		Game.toFileMenu( false );
		Game.input( how );
		Game.frames( 140 );
		Game.input( "Left" );
		Game.input( "Enter" );
		Game.frames( 120 );
		// Reloads slot 0, so the assert checks the file left behind by the delete.
		GameData.setSaveDataIndex( 0 );
		Assert.Equal( SaveData.Result.Success, SaveData.loadFile() );
		Assert.True( PlayData.isNewGame() );
	}

	[Fact]
	public void TwoSavesInARowEachKeepTheirOwnFile()
	{
		Game.start();
		Game.until( SequenceID.Title );
		foreach( int file in new[] { 0, 1 } ) {
			PlayData.setupNewGame();
			PlayData.setNewGameFlag( false );
			// Each slot gets different money (100, 101), so reading both back shows the second
			// save did not overwrite the first.
			PlayData.setMoney( 100 + file );
			GameData.setSaveDataIndex( file );
			SaveData.save();
		}
		foreach( int file in new[] { 0, 1 } ) {
			GameData.setSaveDataIndex( file );
			Assert.Equal( SaveData.Result.Success, SaveData.loadFile() );
			Assert.Equal( 100 + file, PlayData.getMoney() );
		}
	}

	[Fact]
	public void ANewFileCannotBeDeleted()
	{
		Game.toFileMenu();
		// Reads the file before the delete attempt, so the final assert can show the file is
		// unchanged.
		var before = File.ReadAllBytes( "/Documents/file1.bin" );
		Game.input( "Triangle" );
		Game.frames( 120 );
		Assert.Contains( "error_01", Game.Output.ToString() );
		Assert.Equal( before, File.ReadAllBytes( "/Documents/file1.bin" ) );
	}
}
