// Runs the game from its start, frame by frame, as AppMain.Main does (without its sleep), on
// an empty /Documents, with input queued through the runtime stand-in.
using System;
using System.IO;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sweeper;

static partial class Game
{
	public static SequenceMan Sequence { get; private set; }

	/// <summary>What the game and the stand-in printed since the start.</summary>
	public static StringWriter Output { get; private set; }

	/// <summary>Starts the game over; the save files stay unless clearDocuments.</summary>
	public static void start( bool clearDocuments = true )
	{
		if( clearDocuments ) {
			foreach( var f in Directory.GetFiles( "/Documents" ) ) {
				File.Delete( f );
			}
		}
		// the last game's tasks are dropped, as when the process ends
		taskList( "m_List" ).clear();
		taskList( "m_ListNew" ).clear();
		Output = new StringWriter();
		Console.SetOut( Output );
		InputScript.start( null );
		AppMain.onInit();
		Sequence = findSequenceMan();
	}

	/// <summary>Starts the game and goes on to the title screen's menu of save files.</summary>
	public static void toFileMenu( bool clearDocuments = true )
	{
		start( clearDocuments );
		until( SequenceID.Title );
		frames( 90 );
		input( "Start" );
		frames( 90 );
	}

	/// <summary>
	/// Opens save file 1, written as a game whose prologue is done and then changed by change, at
	/// the main menu.
	/// </summary>
	public static void toMainMenu( Action change = null )
	{
		start();
		writeStartedFile( change );
		toFileMenu( false );
		input( "Enter" );
		until( SequenceID.MainMenu );
		frames( 30 );
	}

	/// <summary>
	/// Writes save file 1 through the game's own save code, as a game whose prologue is done and
	/// then changed by change.
	/// </summary>
	public static void writeStartedFile( Action change = null )
	{
		PlayData.setupNewGame();
		PlayData.setNewGameFlag( false );
		PlayData.setEventVariable( EventVariableID.Prologue, EventVariableValue.Booted );
		if( change != null ) {
			change();
		}
		GameData.setSaveDataIndex( 0 );
		GameData.setSaveDataInfoFromPlayData();
		SaveData.saveCommon();
		SaveData.saveFile( true );
	}

	public static SequenceID sequenceID { get { return Sequence.getSequenceID(); } }

	/// <summary>Plays one line of input (README: Input), then runs frames until it is taken.</summary>
	public static void input( string line )
	{
		InputScript.add( line );
		frames( 1 );
	}

	/// <summary>Runs n frames of AppMain's loop, each of 17 ms as the loop measures them at 60 a second.</summary>
	public static void frames( int n )
	{
		for( int i = 0; i < n; i++ ) {
			TelvefenSystem.setFrameTime( 17 );
			SystemEvents.CheckEvents();
			AppMain.onUpdate();
			TelvefenSystem.changeRenderBufferIndex_Update();
			TelvefenTaskMan.onLoad();
			AppMain.onRender();
			TelvefenSystem.changeRenderBufferIndex_Render();
		}
	}

	/// <summary>Runs frames until cond holds; fails after max frames.</summary>
	public static void until( Func<bool> cond, int max = 1200 )
	{
		for( int i = 0; i < max; i++ ) {
			if( cond() ) {
				return;
			}
			frames( 1 );
		}
		throw new TimeoutException( "still at " + sequenceID + " after " + max + " frames" );
	}

	public static void until( SequenceID id, int max = 1200 )
	{
		until( () => sequenceID == id && Sequence.isReady(), max );
	}

	private static TelvefenTaskList taskList( string name )
	{
		var f = typeof( TelvefenTaskMan ).GetField( name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static );
		return (TelvefenTaskList)f.GetValue( null );
	}

	private static SequenceMan findSequenceMan()
	{
		var list = taskList( "m_ListNew" );
		for( var t = list.begin(); t != list.end(); t = t.m_Next ) {
			if( t is SequenceMan ) {
				return (SequenceMan)t;
			}
		}
		throw new InvalidOperationException( "no SequenceMan" );
	}
}
