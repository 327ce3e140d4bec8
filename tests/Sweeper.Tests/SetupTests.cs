using Xunit;

public class SetupTests
{
	[Fact]
	public void EquipsAndSetsASkillThenSavesOnLeaving()
	{
		Game.toMainMenu( () => {
			PlayData.addItem( Game.item( ItemID.Globe_02_N ) );
			PlayData.addItem( Game.item( ItemID.Stone_HpPlus ) );
			PlayData.addItem( Game.item( ItemID.Expend_Potion ) );
		} );
		Game.open( 1, SequenceID.Setup );
		Game.press( "Enter", "Enter" );					// orb: the one in the list
		Game.press( "Down", "Enter", "Down", "Enter" );	// stone 1: below "unequip", the stone
		Game.press( "Up", "Left", "Enter", "Down", "Enter" );	// consumable: below the herb, the potion
		Game.press( "R", "Enter", "Down", "Enter" );	// skill tab, grade 1: the second skill
		Game.input( "Back" );
		Game.until( SequenceID.MainMenu );

		Game.reload();
		var psd = PlayData.getPlayerStatusData();
		Assert.Equal( ItemID.Globe_02_N, psd.getEquipGlobe().getItemID() );
		Assert.Equal( ItemID.Stone_HpPlus, psd.getEquipStone( 0 ).getItemID() );
		Assert.Equal( ExpendItemID.Potion, psd.getEquipExpendItem() );
		Assert.Equal( SkillID.FireBall_Lv1, PlayData.getSkillIDFromActionGrade( ActionGrade.G1 ) );
	}
}
