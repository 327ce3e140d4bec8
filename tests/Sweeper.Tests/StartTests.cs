/*
 * Booting must create common.bin and three numbered save files at fixed sizes before the signature
 * screen shows.
 */
using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootMakesTheSaveFilesThenShowsTheSignature()
	{
		Game.start();
		Game.until( SequenceID.Signature );
		Assert.Equal( 128, new FileInfo( "/Documents/common.bin" ).Length );
		for( int i = 1; i <= 3; i++ ) {
			Assert.Equal( 1152, new FileInfo( "/Documents/file" + i + ".bin" ).Length );
		}
	}
}
