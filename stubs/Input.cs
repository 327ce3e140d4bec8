// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Input): standard input plays
// the pad and the touch screen. Each SystemEvents.CheckEvents takes one frame of it; GamePad and
// Touch then report that frame. The line format is in the README ("Input").
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1 << 0, Up = 1 << 1, Right = 1 << 2, Down = 1 << 3,
		Square = 1 << 4, Triangle = 1 << 5, Circle = 1 << 6, Cross = 1 << 7,
		Start = 1 << 8, Select = 1 << 9, L = 1 << 10, R = 1 << 11,
		Enter = 1 << 16, Back = 1 << 17,
	}

	public struct GamePadData
	{
		public GamePadButtons Buttons, ButtonsDown, ButtonsUp;
		public float AnalogLeftX, AnalogLeftY;
	}

	public static class GamePad
	{
		public static GamePadData GetData( int deviceIndex ) { return InputScript.m_Pad; }
	}

	public enum TouchStatus { None, Down, Up, Move, Canceled }

	public struct TouchData
	{
		public int ID;
		public TouchStatus Status;
		public float X, Y;	// -0.5 .. 0.5 across the screen
	}

	public static class Touch
	{
		public static List<TouchData> GetData( int deviceIndex ) { return InputScript.m_Touch; }
	}

	/// <summary>
	/// Plays the lines of an input stream (standard input unless start() is given another), one
	/// frame per nextFrame(). A line takes one frame, but `wait N`, which takes N; what a line holds
	/// (hold, touch N, stick N) goes on over the frames that follow.
	/// </summary>
	public static class InputScript
	{
		public enum Event { None, Minimize, Restore, End }

		internal static GamePadData m_Pad;
		internal static List<TouchData> m_Touch = new List<TouchData>();

		private static BlockingCollection<string> m_Lines;
		private static Dictionary<GamePadButtons, int> m_Held = new Dictionary<GamePadButtons, int>();
		private static int m_Wait, m_TouchFrames, m_TouchID, m_StickFrames;
		private static float m_TouchX, m_TouchY;

		/// <summary>
		/// Starts over with the lines of reader, read on a background thread; with no reader, only
		/// the lines given to add() are played and the input never ends.
		/// </summary>
		public static void start( TextReader reader )
		{
			var lines = new BlockingCollection<string>();
			m_Lines = lines;
			m_Held.Clear();
			m_Wait = m_TouchFrames = m_StickFrames = 0;
			m_Pad = new GamePadData();
			if( reader == null ) {
				return;
			}
			var thread = new Thread( () => {
				string line;
				while( ( line = reader.ReadLine() ) != null ) {
					lines.Add( line );
				}
				lines.CompleteAdding();
			} );
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>Queues a line after those already given.</summary>
		public static void add( string line )
		{
			m_Lines.Add( line );
		}

		public static Event nextFrame()
		{
			if( m_Lines == null ) {
				start( Console.In );
			}
			var pad = new GamePadData();
			m_Touch = new List<TouchData>();

			// what earlier lines hold
			foreach( var btn in new List<GamePadButtons>( m_Held.Keys ) ) {
				if( --m_Held[btn] <= 0 ) {
					pad.ButtonsUp |= btn;
					m_Held.Remove( btn );
				} else {
					pad.Buttons |= btn;
				}
			}
			if( m_TouchFrames > 0 ) {
				m_TouchFrames--;
				addTouch( m_TouchFrames == 0 ? TouchStatus.Up : TouchStatus.Move );
			}
			if( m_StickFrames > 0 && --m_StickFrames == 0 ) {
				m_Pad.AnalogLeftX = m_Pad.AnalogLeftY = 0f;
			}
			pad.AnalogLeftX = m_Pad.AnalogLeftX;
			pad.AnalogLeftY = m_Pad.AnalogLeftY;
			m_Pad = pad;

			if( m_Wait > 0 ) {
				m_Wait--;
				return Event.None;
			}
			string line;
			if( !m_Lines.TryTake( out line ) ) {
				bool holding = m_Held.Count > 0 || m_TouchFrames > 0 || m_StickFrames > 0;
				return ( m_Lines.IsCompleted && !holding ) ? Event.End : Event.None;
			}
			return play( line.Trim().Split( new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries ) );
		}

		private static Event play( string[] w )
		{
			if( w.Length == 0 ) {
				return Event.None;
			}
			switch( w[0] ) {
			case "wait":
				m_Wait = number( w, 1 ) - 1;
				return Event.None;
			case "minimize":
				return Event.Minimize;
			case "restore":
				return Event.Restore;
			case "touch":
				m_TouchX = number( w, 1 ) / 960f - 0.5f;
				m_TouchY = number( w, 2 ) / 544f - 0.5f;
				m_TouchFrames = w.Length > 3 ? number( w, 3 ) : 1;
				m_TouchID++;
				addTouch( TouchStatus.Down );
				return Event.None;
			case "stick":
				m_Pad.AnalogLeftX = real( w, 1 );
				m_Pad.AnalogLeftY = real( w, 2 );
				m_StickFrames = number( w, 3 );
				return Event.None;
			}
			int frames = 1, last = w.Length;
			int first = 0;
			if( w[0] == "hold" ) {
				first = 1;
				last = w.Length - 1;
				frames = number( w, last );
			}
			for( int i = first; i < last; i++ ) {
				var btn = (GamePadButtons)Enum.Parse( typeof( GamePadButtons ), w[i], true );
				m_Pad.ButtonsDown |= btn;
				m_Pad.Buttons |= btn;
				m_Held[btn] = frames;
			}
			return Event.None;
		}

		private static void addTouch( TouchStatus status )
		{
			m_Touch.Add( new TouchData { ID = m_TouchID, Status = status, X = m_TouchX, Y = m_TouchY } );
		}

		private static int number( string[] w, int i )
		{
			return int.Parse( w[i], CultureInfo.InvariantCulture );
		}

		private static float real( string[] w, int i )
		{
			return float.Parse( w[i], CultureInfo.InvariantCulture );
		}
	}
}
