// Helpers of the tests of the screens past the main menu.
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

static partial class Game
{
	/// <summary>From the main menu, goes down to its entry n and opens that screen.</summary>
	public static void open( int n, SequenceID screen )
	{
		for( int i = 0; i < n; i++ ) {
			input( "Down" );
			frames( 2 );
		}
		input( "Enter" );
		until( screen );
		frames( 30 );
	}

	/// <summary>Plays the lines, each followed by some frames.</summary>
	public static void press( params string[] lines )
	{
		foreach( var l in lines ) {
			input( l );
			frames( 20 );
		}
	}

	/// <summary>Asks for the next screen and ends the current one, as Task_MainGame does on a script's result.</summary>
	public static void leaveTo( SequenceID next, int param )
	{
		Sequence.setNextSequence( next, param );
		task.end();
	}

	/// <summary>The screen task that SequenceMan runs now.</summary>
	public static TelvefenTask task
	{
		get { return (TelvefenTask)typeof( SequenceMan ).GetField( "m_Task", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( Sequence ); }
	}

	/// <summary>Save file 1, once the game's save thread has written it.</summary>
	public static byte[] savedFile()
	{
		// SaveData.save raises the busy flag as it queues the write
		while( SaveData.isBusy() ) {
			Thread.Sleep( 1 );
		}
		return System.IO.File.ReadAllBytes( "/Documents/file1.bin" );
	}

	/// <summary>Once the game's save thread is done, loads save file 1 again as the title screen does.</summary>
	public static void reload()
	{
		savedFile();
		GameData.setSaveDataIndex( 0 );
		Assert.Equal( SaveData.Result.Success, SaveData.loadFile() );
	}

	public static ItemData item( ItemID id )
	{
		var d = new ItemData();
		d.setItemID( id );
		return d;
	}

	/// <summary>The text of the message window; null when it is closed.</summary>
	public static string message()
	{
		var w = MessageWindow.getInstance();
		if( w.isEnd() ) {
			return null;
		}
		var f = typeof( MessageWindow ).GetField( "m_Font", BindingFlags.NonPublic | BindingFlags.Instance );
		return ( (TelvefenFontObject[])f.GetValue( w ) )[0].getText();
	}

	/// <summary>Whether the gallery shows a picture: it draws one only while the screen behind is dimmed.</summary>
	public static bool picture()
	{
		return ScreenFilter.getInstance().getAlpha( ScreenFilter.Type.Low ) >= 0.5f;
	}

	/// <summary>How often text was printed since the start.</summary>
	public static int count( string text )
	{
		return Regex.Matches( Output.ToString(), Regex.Escape( text ) ).Count;
	}
}
