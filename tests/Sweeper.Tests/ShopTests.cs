/*
 * Buys and sells through the shop screen, then checks money and items in the reloaded save or in
 * the live data. A file here starts with 300 money, the figure every expected sum is built on.
 */
using Xunit;

public class ShopTests
{
	[Fact]
	public void BuyingAnOrbTakesItsPriceAndKeepsIt()
	{
		Game.toMainMenu();
		Game.open( 2, SequenceID.Shop );
		Game.press( "Enter", "Enter" );			// orbs, the first
		Game.press( "Back", "Back" );
		Game.until( SequenceID.MainMenu );

		Game.reload();
		Assert.Equal( 300 - Game.item( ItemID.Globe_01_N ).getPrice(), PlayData.getMoney() );
		var orbs = PlayData.getItemList( ItemType.GLOBE );
		Assert.Equal( 1, orbs.getItemKindNum() );
		Assert.Equal( ItemID.Globe_01_N, orbs.getItemDataFromIndex( 0 ).getItemID() );
	}

	/// <summary>
	/// The first case lacks money and the second already holds 100 orbs. Either way the buy must
	/// show its alert and leave money and orbs unchanged.
	/// </summary>
	[Theory]
	[InlineData( 50, 0, TextID.WantMoney )]
	[InlineData( 300, 100, TextID.WantItemSpaceBuy )]
	public void ABuyThatCannotBePaidOrHeldChangesNothing( int money, int orbs, TextID alert )
	{
		Game.toMainMenu( () => {
			PlayData.setMoney( money );
			for( int i = 0; i < orbs; i++ ) {
				PlayData.addItem( Game.item( ItemID.Globe_05_N ) );
			}
		} );
		Game.open( 2, SequenceID.Shop );
		Game.press( "Enter", "Enter" );
		Assert.Equal( DBParam.getText( alert ), Game.message() );
		// The refusal also leaves error_01 in the output log.
		Assert.Contains( "error_01", Game.Output.ToString() );
		Assert.Equal( money, PlayData.getMoney() );
		Assert.Equal( orbs, PlayData.getItemKindNum( ItemType.GLOBE ) );
	}

	[Fact]
	public void SellingAnOrbGivesATenthOfItsPrice()
	{
		Game.toMainMenu( () => PlayData.addItem( Game.item( ItemID.Globe_02_N ) ) );
		Game.open( 2, SequenceID.Shop );
		Game.press( "R", "Enter", "Enter" );	// sell tab, orbs, the first
		Game.press( "Back", "Back" );
		Game.until( SequenceID.MainMenu );

		Game.reload();
		// Integer division: a price of 250 would give back 25.
		Assert.Equal( 300 + Game.item( ItemID.Globe_02_N ).getPrice() / 10, PlayData.getMoney() );
		Assert.Equal( 0, PlayData.getItemKindNum( ItemType.GLOBE ) );
	}

	[Theory]
	[InlineData( 3 )]
	[InlineData( 0 )]
	public void SellingAConsumableNeedsOneToSell( int herbs )
	{
		Game.toMainMenu( () => PlayData.setExpendItemHaveNum( ExpendItemID.Herb, herbs ) );
		Game.open( 2, SequenceID.Shop );
		Game.press( "R", "Down", "Down", "Enter", "Enter" );	// sell tab, consumables, the herb
		// With no herbs the sale is refused with a message and money stays at 300. Otherwise one
		// herb is sold for a tenth of its price.
		if( herbs == 0 ) {
			Assert.Equal( DBParam.getText( TextID.DoNotHave ), Game.message() );
			Assert.Equal( 300, PlayData.getMoney() );
		} else {
			Assert.Equal( herbs - 1, PlayData.getExpendItemHaveNum( ExpendItemID.Herb ) );
			Assert.Equal( 300 + Game.item( ItemID.Expend_Herb ).getPrice() / 10, PlayData.getMoney() );
		}
	}
}
