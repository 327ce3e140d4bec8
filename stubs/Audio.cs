// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Audio): silent sound and
// music players that keep their settings and Status. No sound file is read and nothing is heard;
// each Play prints the file's name, so that a run shows what would sound.
using System;

namespace Sce.PlayStation.Core.Audio
{
	public enum SoundStatus { Stopped, Playing }
	public enum BgmStatus { Stopped, Playing }

	public class AudioSystemException : Exception
	{
		public AudioSystemException( string message ) : base( message ) { }
	}

	public class Sound : IDisposable
	{
		private string m_FileName;

		public Sound( string filename ) { m_FileName = filename; }
		public SoundPlayer CreatePlayer() { return new SoundPlayer( m_FileName ); }
		public void Dispose() { }
	}

	public class SoundPlayer : IDisposable
	{
		private string m_FileName;

		internal SoundPlayer( string filename ) { m_FileName = filename; }

		public float Volume { get; set; } = 1f;
		public float Pan { get; set; }
		public bool Loop { get; set; }
		public SoundStatus Status { get; private set; }

		public void Play()
		{
			Status = SoundStatus.Playing;
			Console.WriteLine( "[Se] " + m_FileName );
		}
		public void Stop() { Status = SoundStatus.Stopped; }
		public void Dispose() { Status = SoundStatus.Stopped; }
	}

	public class Bgm : IDisposable
	{
		private string m_FileName;

		public Bgm( string filename ) { m_FileName = filename; }
		public BgmPlayer CreatePlayer() { return new BgmPlayer( m_FileName ); }
		public void Dispose() { }
	}

	public class BgmPlayer : IDisposable
	{
		private string m_FileName;

		internal BgmPlayer( string filename ) { m_FileName = filename; }

		public float Volume { get; set; } = 1f;
		public bool Loop { get; set; }
		public BgmStatus Status { get; private set; }

		public void Play()
		{
			Status = BgmStatus.Playing;
			Console.WriteLine( "[Bgm] " + m_FileName );
		}
		public void Stop() { Status = BgmStatus.Stopped; }
		public void Dispose() { Status = BgmStatus.Stopped; }
	}
}
