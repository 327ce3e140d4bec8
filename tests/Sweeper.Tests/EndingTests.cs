/*
 * Drive the game from a save at the main menu into the ending and the unlock notices, checking the
 * reward message, the orb list and the unlock flags read back after Game.reload.
 */
using Xunit;

public class EndingTests
{
	[Theory]
	[InlineData( 0, TextID.GetRewardItem )]
	[InlineData( 100, TextID.NotGetRewardItem )]
	public void TheEndingGivesItsRewardThenTheUnlocks( int orbs, TextID notice )
	{
		// The orbs are added inside toMainMenu's change, so they are written into save file 1
		// before it is opened.
		Game.toMainMenu( () => {
			for( int i = 0; i < orbs; i++ ) {
				PlayData.addItem( Game.item( ItemID.Globe_05_N ) );
			}
		} );
		Game.leaveTo( SequenceID.Congratulations, 0 );		// the script's GoCongratulations1
		Game.until( SequenceID.Congratulations );
		Game.frames( 400 );
		// The texture stub prints each file it loads, so Output shows the ending picture was
		// loaded.
		Assert.Contains( "[Texture] /Application/res/drawable/congratulations_01.png", Game.Output.ToString() );
		Game.input( "Enter" );
		Game.until( () => Game.message() != null, 300 );

		// the reward, an orb or a bracelet, goes to the orb list when it has room
		var list = PlayData.getItemList( ItemType.GLOBE );
		Assert.Equal( orbs == 100 ? 100 : orbs + 1, list.getItemKindNum() );
		string text = DBParam.getText( notice );
		// The text is compared only up to its {0}, which the reward's name fills; the full text is
		// checked only with no orbs, where the reward is the list's first entry.
		Assert.StartsWith( text.Substring( 0, text.IndexOf( "{0}" ) ), Game.message() );
		if( orbs == 0 ) {
			Assert.Equal( string.Format( text, list.getItemDataFromIndex( 0 ).getItemName() ), Game.message() );
		}
		Game.frames( 150 );
		Game.input( "Enter" );
		Game.until( SequenceID.UnlockAlert, 300 );
	}
}

public class UnlockAlertTests
{
	[Theory]
	[InlineData( 0, new[] { UnlockID.ItemDropSp1, UnlockID.GalleryMode, UnlockID.Gallery_Splash, UnlockID.Gallery_Cng1 }, SequenceID.MainGame )]
	[InlineData( 1, new[] { UnlockID.ItemDropSp2, UnlockID.Gallery_Cng2, UnlockID.Gallery_SP }, SequenceID.MainMenu )]
	public void EachNoticeClosesWithEnterThenTheUnlocksAreSaved( int type, UnlockID[] unlocks, SequenceID next )
	{
		Game.toMainMenu();
		Game.leaveTo( SequenceID.UnlockAlert, type );		// as Task_Congratulations does at its end
		Game.until( SequenceID.UnlockAlert );
		foreach( var u in unlocks ) {
			Game.until( () => Game.message() != null );
			Game.frames( 30 );
			// Each notice's text is found by the TextID named Unlock followed by the unlock's
			// name.
			Assert.Equal( DBParam.getText( (TextID)System.Enum.Parse( typeof( TextID ), "Unlock" + u ) ), Game.message() );
			Game.input( "Enter" );
			Game.until( () => Game.message() == null );
		}
		Game.until( next );

		Game.reload();
		foreach( var u in unlocks ) {
			Assert.True( PlayData.getUnlockFlag( u ), u.ToString() );
		}
		// after the first ending the second part's opening is due: it plays before the main menu
		Assert.Equal( type == 0 ? EventVariableValue.EnableBoot : EventVariableValue.None,
			PlayData.getEventVariable( EventVariableID.SP1Begin ) );
	}
}
