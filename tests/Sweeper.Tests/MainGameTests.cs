// The main game: a stage played from the stage select, the pause menu, story events,
// the tutorial, game over and a player's shot, driven through the game's own input.
using System;
using System.IO;
using System.Reflection;
using Xunit;

static partial class Game
{
	/// <summary>The state of the running Task_MainGame.</summary>
	public static Task_MainGame.State mainGameState
	{
		get {
			var state = typeof( Task_MainGame ).GetField( "m_State", BindingFlags.NonPublic | BindingFlags.Instance );
			return ( task is Task_MainGame ) ? (Task_MainGame.State)state.GetValue( task ) : Task_MainGame.State.Invalid;
		}
	}

	public static int objects( int type ) { return ObjectMan.getInstance().getObjectNum( type ); }

	public static Object_Player player { get { return ObjectMan.getInstance().getPlayer(); } }

	/// <summary>
	/// From the main menu of a started file, whose progress is stage and which change then
	/// changes, into that stage on Normal (or Hard), through the stage select.
	/// </summary>
	public static void toStage( StageID stage = StageID.S1A1, bool hard = false, Action change = null )
	{
		toMainMenu( () => {
			PlayData.setStageProgress( stage );
			if( change != null ) {
				change();
			}
		} );
		input( "Enter" );
		until( SequenceID.StageSelect );
		frames( 100 );
		for( int i = 0; i < (int)stage; i++ ) {
			input( "Down" );
			frames( 5 );
		}
		input( "Enter" );
		frames( 100 );
		if( hard ) {
			press( "R" );
		}
		input( "Enter" );
		until( () => mainGameState == Task_MainGame.State.StartEvent );
	}

	/// <summary>Waits for the stage's opening script (S1A1), closes its line with Enter, and waits for play.</summary>
	public static void untilPlay()
	{
		until( () => MessageWindow.getInstance().isWait() );
		frames( 60 );
		input( "Enter" );
		until( () => mainGameState == Task_MainGame.State.Action, 300 );
	}

	public static void hold( string buttons, int n )
	{
		input( "hold " + buttons + " " + n );
		frames( n );
	}

	/// <summary>
	/// Until no generator or monster is left: turns to the nearest and presses the first skill
	/// (Square), whose shot the auto lock-on aims.
	/// </summary>
	public static void fireAtAll( int max = 100 )
	{
		for( int i = 0; i < max; i++ ) {
			if( objects( ObjectType.Enemy ) + objects( ObjectType.Generator ) == 0 ) {
				return;
			}
			var pos = player.getPos();
			float dx = 0, dy = 0;
			foreach( int type in new[] { ObjectType.Enemy, ObjectType.Generator } ) {
				ObjectBase o;
				for( int k = 0; ( o = ObjectMan.getInstance().getObjectFromIndex( type, k ) ) != null; k++ ) {
					float x = o.getPos().X - pos.X, y = o.getPos().Y - pos.Y;
					if( ( dx == 0 && dy == 0 ) || x * x + y * y < dx * dx + dy * dy ) {
						dx = x;
						dy = y;
					}
				}
			}
			if( dx != 0 || dy != 0 ) {
				input( ( Math.Abs( dx ) > Math.Abs( dy ) ) ? ( dx > 0 ? "Right" : "Left" ) : ( dy > 0 ? "Down" : "Up" ) );
			}
			input( "Square" );
			frames( 20 );
		}
	}

	/// <summary>
	/// One phase: faces right, shoots until the generator falls (auto lock-on aims the shots), walks
	/// along the top wall past the coins it dropped, then stands in the goal corner.
	/// </summary>
	public static void clearPhase()
	{
		hold( "Right", 20 );
		fireAtAll();
		hold( "Up", 120 );
		hold( "Right", 260 );
		for( int i = 0; i < 20 && mainGameState == Task_MainGame.State.Action; i++ ) {
			hold( "Right Down", 60 );
			frames( 60 );
		}
	}

	/// <summary>Clears n phases, each once Enter has closed any line that opens it.</summary>
	public static void clearPhases( int n )
	{
		for( int phase = 0; phase < n; phase++ ) {
			enterUntil( () => mainGameState == Task_MainGame.State.Action );
			clearPhase();
			until( () => mainGameState != Task_MainGame.State.Action, 300 );
		}
	}

	/// <summary>Presses Enter every 60 frames until cond holds.</summary>
	public static void enterUntil( Func<bool> cond, int max = 40 )
	{
		for( int i = 0; !cond(); i++ ) {
			if( i == max ) {
				throw new TimeoutException( "still at " + sequenceID + " " + mainGameState );
			}
			input( "Enter" );
			frames( 60 );
		}
	}
}

public class MainGameTests
{
	[Fact]
	public void AStageIsFoughtClearedAndSaved()
	{
		Game.toStage();
		var before = Game.savedFile();
		Game.untilPlay();
		for( int phase = 0; phase < 3; phase++ ) {
			Game.clearPhase();
			Game.until( () => Game.mainGameState != Task_MainGame.State.Action, 300 );
			Game.until( () => Game.mainGameState == Task_MainGame.State.Action || Game.mainGameState == Task_MainGame.State.StageResult, 900 );
		}
		Assert.Equal( Task_MainGame.State.StageResult, Game.mainGameState );
		Game.enterUntil( () => Game.sequenceID == SequenceID.MainMenu );

		Assert.NotEqual( before, Game.savedFile() );
		Game.reload();
		Assert.True( PlayData.getMoney() > 300 );
		Assert.Equal( StageID.S1A2, PlayData.getStageProgress() );
		Assert.True( PlayData.isClearedStage( StageID.S1A1, DifficultyType.Normal ) );
	}

	[Fact]
	public void AChapterEndClearPlaysTheNextChaptersStory()
	{
		Game.toStage( StageID.S1A4 );
		Game.clearPhases( 3 );	// the last phase opens with the S1A4 script
		Game.enterUntil( () => Game.sequenceID == SequenceID.MainMenu );

		Game.reload();
		Assert.Equal( StageID.S2A1, PlayData.getStageProgress() );
		Assert.Equal( EventVariableValue.Booted, PlayData.getEventVariable( EventVariableID.S2Begin ) );
		Assert.Equal( EventVariableValue.EnableBoot, PlayData.getEventVariable( EventVariableID.S2A1P1 ) );
	}

	[Fact]
	public void ClearingS3A4OnHardAgainPlaysEX1sIntroAgain()
	{
		// a file that has cleared S3A4 and EX1 on Hard, and so has seen EX1's intro
		Game.toStage( StageID.S3A4, true, () => {
			PlayData.setStageProgress( StageID.EX1 );
			PlayData.setResultRank( StageID.S3A4, DifficultyType.Normal, ResultRank.RankB );
			foreach( var stage in new[] { StageID.S3A3, StageID.S3A4, StageID.EX1 } ) {
				PlayData.setResultRank( stage, DifficultyType.Hard, ResultRank.RankB );
			}
			foreach( var seen in new[] { EventVariableID.EX1P1, EventVariableID.SP1Begin } ) {
				PlayData.setEventVariable( seen, EventVariableValue.Booted );
			}
		} );
		Assert.Equal( DifficultyType.Hard, PlayData.getDifficultyType() );
		Game.clearPhases( 2 );
		// the arena: each demon falls to one shot, Enter closes the lines its fall brings, then
		// the player walks to the goal corner
		Game.enterUntil( () => Game.mainGameState == Task_MainGame.State.Action );
		for( int i = 0; i < 200 && Game.mainGameState == Task_MainGame.State.Action; i++ ) {
			ObjectBase o;
			for( int k = 0; ( o = ObjectMan.getInstance().getObjectFromIndex( ObjectType.Enemy, k ) ) != null; k++ ) {
				o.getBaseStatusData().m_Hp = 1;
			}
			if( Game.message() != null ) {
				Game.press( "Enter" );
			}
			else if( Game.objects( ObjectType.Enemy ) > 0 ) {
				Game.fireAtAll( 1 );
			}
			else {
				Game.hold( "Right Down", 60 );
				Game.frames( 90 );
			}
		}
		Assert.True( Game.mainGameState == Task_MainGame.State.StageClearEvent || Game.mainGameState == Task_MainGame.State.StageResult );

		// the stage result and S3A4's Hard ending lead into EX1, whose first map plays its intro
		Game.enterUntil( () => PlayData.getStageID() == StageID.EX1 && Game.mainGameState == Task_MainGame.State.StartEvent );
		Game.until( () => Game.message() != null || Game.mainGameState == Task_MainGame.State.Action, 600 );
		Assert.Equal( MapID.EX1P1, PlayData.getMapID() );
		Assert.Equal( Task_MainGame.State.StartEvent, Game.mainGameState );
		Assert.NotNull( Game.message() );
	}

	[Theory]
	[InlineData( false )]
	[InlineData( true )]
	public void GameOverByDeathOrTimeGivesRankCAndIsSaved( bool bTimeOut )
	{
		Game.toStage();
		Game.untilPlay();
		Game.hold( "Right", 20 );
		if( bTimeOut ) {
			// nothing is left to hurt the player, who waits until the time is up
			Game.fireAtAll();
		}
		else {
			// the player stays by the generator (496, 112), where the monsters it makes appear
			for( int i = 0; i < 1000 && Game.mainGameState == Task_MainGame.State.Action; i++ ) {
				var pos = Game.player.getPos();
				if( pos.X < 430 ) {
					Game.hold( "Right", 10 );
				}
				else if( pos.Y > 170 ) {
					Game.hold( "Up", 10 );
				}
				else {
					Game.frames( 60 );
				}
			}
		}
		Game.until( () => Game.mainGameState == Task_MainGame.State.GameOver, 40000 );
		Assert.Equal( bTimeOut, !Game.player.isDead() );
		Game.until( () => Game.mainGameState == Task_MainGame.State.FailedResult, 600 );
		Game.enterUntil( () => Game.sequenceID == SequenceID.MainMenu );

		Game.reload();
		Assert.Equal( ResultRank.RankC, PlayData.getResultRank( StageID.S1A1, DifficultyType.Normal ) );
		Assert.Equal( EventVariableValue.Booted, PlayData.getEventVariable( EventVariableID.S1A1P1 ) );
	}

	[Fact]
	public void ThePauseMenuResumesAndItsQuitEndsTheRunAndSaves()
	{
		Game.toStage();
		Game.untilPlay();
		Game.input( "Start" );
		Game.frames( 30 );
		var pos = Game.player.getPos().X;
		Game.hold( "Right", 30 );
		Assert.Equal( pos, Game.player.getPos().X );

		Game.input( "Start" );
		Game.frames( 30 );
		Game.hold( "Right", 30 );
		Assert.True( Game.player.getPos().X > pos );

		Game.input( "Start" );
		Game.frames( 30 );
		Game.input( "Down" );
		Game.frames( 5 );
		Game.input( "Enter" );
		Game.until( SequenceID.MainMenu, 300 );
		Game.reload();
		Assert.Equal( EventVariableValue.Booted, PlayData.getEventVariable( EventVariableID.S1A1P1 ) );
	}

	[Theory]
	[InlineData( "Enter" )]
	[InlineData( "Start" )]
	public void AStoryEventEndsByEnterOrIsSkippedByStart( string button )
	{
		Game.toStage();
		Game.until( () => MessageWindow.getInstance().isWait() );
		Game.frames( 60 );
		Game.input( button );
		Game.until( () => Game.mainGameState == Task_MainGame.State.Action, 120 );
		Assert.True( MessageWindow.getInstance().isEnd() );
		Assert.Equal( button == "Start", PlayData.isEventSkip() );
	}

	[Fact]
	public void TheMessageWindowShowsTheNextLineOnEnter()
	{
		Game.toFileMenu();
		Game.input( "Enter" );
		Game.until( () => MessageWindow.getInstance().isWait() );
		for( int line = 0; line < 2; line++ ) {
			var text = Game.message();
			Game.frames( 60 );
			Game.input( "Enter" );
			Game.frames( 2 );
			Assert.True( MessageWindow.getInstance().isWait() );
			Assert.NotEqual( text, Game.message() );
		}
		Game.frames( 60 );
		Game.input( "Enter" );
		Game.frames( 2 );
		Assert.False( MessageWindow.getInstance().isWait() );
	}

	[Fact]
	public void TheTutorialFollowsThePrologueAndLeadsToTheFirstStageOnNormal()
	{
		Game.toFileMenu();
		Game.input( "Enter" );
		Game.enterUntil( () => Game.sequenceID == SequenceID.Tutorial );
		Game.enterUntil( () => Game.sequenceID == SequenceID.MainGame );
		Assert.Equal( StageID.S1A1, PlayData.getStageID() );
		Assert.Equal( MapID.S1A1P1, PlayData.getMapID() );
		Assert.Equal( DifficultyType.Normal, PlayData.getDifficultyType() );
		Assert.Equal( EventVariableValue.Booted, PlayData.getEventVariable( EventVariableID.Prologue ) );
	}

	[Fact]
	public void AShotWhileEveryBulletIsInUseIsNotFired()
	{
		Game.toStage();
		Game.untilPlay();
		Game.hold( "Right", 20 );
		// the stock of bullets is empty, as when many shots are on the screen at once
		var lists = (Array)typeof( ObjectMan ).GetField( "m_ObjListData", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( ObjectMan.getInstance() );
		var bullets = lists.GetValue( ObjectType.Bullet );
		( (ObjectList)bullets.GetType().GetField( "m_List_Stock" ).GetValue( bullets ) ).clear();
		float mp = PlayData.getPlayerStatusData().m_Mp;
		Game.input( "Square" );
		Game.frames( 5 );
		Assert.Null( ObjectMan.getInstance().getObjectFromIndex( ObjectType.Bullet, 0 ) );
		Assert.Equal( mp, PlayData.getPlayerStatusData().m_Mp );
	}

	[Fact]
	public void APoisonHitAgainKeepsTheTimeToTheNextTick()
	{
		Game.toStage();
		Game.untilPlay();
		var status = Game.player.getAbnormalStatus();
		status.start( AbnormalStatusType.Poison, 10f, 5f );
		Game.frames( 30 );
		float hp = Game.player.getBaseStatusData().m_Hp;
		status.start( AbnormalStatusType.Poison, 10f, 5f );
		Game.frames( 30 );
		Assert.Equal( hp, Game.player.getBaseStatusData().m_Hp );
		Game.frames( 70 );	// two seconds after the first hit
		Assert.True( Game.player.getBaseStatusData().m_Hp < hp );
	}

	[Fact]
	public void TwoNoticesOpenedTogetherEndTogether()
	{
		Game.toStage();
		Game.untilPlay();
		var notices = ItemGetWindowMan.getInstance();
		notices.open( "a" );
		notices.open( "b" );
		Game.until( () => notices.isEnd(), 600 );
		notices.open( "c" );	// an item taken on the frame they end
		Game.frames( 1 );
		var shown = (ItemGetWindow[])typeof( ItemGetWindowMan ).GetField( "m_List_Render", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( notices );
		Assert.NotNull( shown[0] );
		Assert.Null( shown[1] );
	}

	[Fact]
	public void TheAdrenalineRushBonusGrowsAsHpFallsBelowAHundred()
	{
		Game.toMainMenu();
		var status = PlayData.getPlayerStatusData();
		status.m_Hp = 100;
		float attack = status.getAttack();
		status.m_AdrenalineRushAttack = 10;
		Assert.Equal( attack + 1, status.getAttack() );	// at least 1
		status.m_Hp = 40;
		Assert.Equal( attack + 6, status.getAttack() );
	}

	[Fact]
	public void APlayerShotHitsTheGeneratorAndEnds()
	{
		Game.toStage();
		Game.untilPlay();
		Game.hold( "Right", 20 );
		var generator = ObjectMan.getInstance().getObjectFromIndex( ObjectType.Generator, 0 );
		float hp = generator.getBaseStatusData().m_Hp;
		Game.input( "Square" );
		Game.until( () => ObjectMan.getInstance().getObjectFromIndex( ObjectType.Bullet, 0 ) != null, 30 );
		var shot = ObjectMan.getInstance().getObjectFromIndex( ObjectType.Bullet, 0 );
		Assert.NotEqual( shot.getObjectForce(), generator.getObjectForce() );
		Game.until( () => shot.isEnd(), 120 );
		Assert.Equal( ObjectBase.EndType.GiveDamage, shot.getEndType() );
		Assert.True( generator.getBaseStatusData().m_Hp < hp );
	}
}
