// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Environment and .Services):
// the host's events, memory report, language and sign-in user id. CheckEvents steps the input
// that standard input plays (see Input.cs); minimize/restore lines raise the events.
using System;

namespace Sce.PlayStation.Core.Environment
{
	public class MinimizedEventArgs : EventArgs { }
	public class RestoredEventArgs : EventArgs { }

	public static class SystemEvents
	{
		public static event EventHandler<MinimizedEventArgs> OnMinimized;
		public static event EventHandler<RestoredEventArgs> OnRestored;

		/// <summary>Takes the next frame of input; at the end of the input the app is closed.</summary>
		public static void CheckEvents()
		{
			switch( Sce.PlayStation.Core.Input.InputScript.nextFrame() ) {
			case Sce.PlayStation.Core.Input.InputScript.Event.Minimize:
				if( OnMinimized != null ) OnMinimized( null, new MinimizedEventArgs() );
				break;
			case Sce.PlayStation.Core.Input.InputScript.Event.Restore:
				if( OnRestored != null ) OnRestored( null, new RestoredEventArgs() );
				break;
			case Sce.PlayStation.Core.Input.InputScript.Event.End:
				Console.Out.Flush();
				System.Environment.Exit( 0 );
				break;
			}
		}
	}

	public static class SystemMemory
	{
		public static void Dump()
		{
			var p = System.Diagnostics.Process.GetCurrentProcess();
			Console.WriteLine( "[SystemMemory] working set " + p.WorkingSet64 + " B, managed heap " + GC.GetTotalMemory( false ) + " B" );
		}
	}

	public static class SystemParameters
	{
		public static string Language
		{
			get {
				string lang = System.Environment.GetEnvironmentVariable( "LANG" );
				return ( lang != null && lang.StartsWith( "ja" ) ) ? "ja-JP" : "en-US";
			}
		}
	}
}

namespace Sce.PlayStation.Core.Services
{
	/// <summary>Stand-in for the sign-in service: one fixed user.</summary>
	public static class AccountInformation
	{
		private static readonly byte[] m_UniqueID = {
			0x10, 0x32, 0x54, 0x76, 0x98, 0xba, 0xdc, 0xfe, 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };

		public static byte[] UniqueID { get { return (byte[])m_UniqueID.Clone(); } }
	}
}
