/*
 * A mutable rectangle of four float edges that can be zeroed or copied from another rectangle
 * field by field.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

//矩形クラス
public class TelvefenRect {

	public float left;
	public float top;
	public float right;
	public float bottom;
	
	public	void	clear(){
		left   = 0;
		top    = 0;
		right  = 0;
		bottom = 0;
	}
	
	public	void	copy( TelvefenRect src ){
		left	= src.left;
		top		= src.top;
		right	= src.right;
		bottom	= src.bottom;
	}

}
