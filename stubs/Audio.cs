// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Audio): silent sound and
// music players that keep their settings and Status. No sound file is read and nothing is heard.
using System;

namespace Sce.PlayStation.Core.Audio
{
	public enum SoundStatus { Stopped, Playing, Paused }
	public enum BgmStatus { Stopped, Playing, Paused }

	public class AudioSystemException : Exception
	{
		public AudioSystemException( string message ) : base( message ) { }
	}

	public class Sound : IDisposable
	{
		public Sound( string filename ) { }
		public SoundPlayer CreatePlayer() { return new SoundPlayer(); }
		public void Dispose() { }
	}

	public class SoundPlayer : IDisposable
	{
		public float Volume { get; set; } = 1f;
		public float Pan { get; set; }
		public bool Loop { get; set; }
		public SoundStatus Status { get; private set; }

		public void Play() { Status = SoundStatus.Playing; }
		public void Stop() { Status = SoundStatus.Stopped; }
		public void Dispose() { Status = SoundStatus.Stopped; }
	}

	public class Bgm : IDisposable
	{
		public Bgm( string filename ) { }
		public BgmPlayer CreatePlayer() { return new BgmPlayer(); }
		public void Dispose() { }
	}

	public class BgmPlayer : IDisposable
	{
		public float Volume { get; set; } = 1f;
		public bool Loop { get; set; }
		public BgmStatus Status { get; private set; }

		public void Play() { Status = BgmStatus.Playing; }
		public void Stop() { Status = BgmStatus.Stopped; }
		public void Dispose() { Status = BgmStatus.Stopped; }
	}
}
