/***************************************
 *フォント定義
 ***************************************/
public class FontDef
{
    /// <summary>
    /// Empty constructor; the class declares no fields or other members.
    /// </summary>
    public FontDef()
    {
    }
};
