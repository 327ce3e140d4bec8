/*
 * Holds an invalid touch ID of -1 and input-state flags, each a distinct bit, so states can be
 * OR-combined and tested with masks.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

public class TelvefenInput
{
	public const int INVALID_TOUCH_ID = -1;
	public const int INPUT_STATE_NONE     = ( 0 );
	public const int INPUT_STATE_TRIGGER  = ( 1<<0 );
	public const int INPUT_STATE_ON       = ( 1<<1 );
	public const int INPUT_STATE_ONREPEAT = ( 1<<2 );
	public const int INPUT_STATE_CONTINUOUS=( 1<<3 );
	public const int INPUT_STATE_RELEASE  = ( 1<<4 );
}
