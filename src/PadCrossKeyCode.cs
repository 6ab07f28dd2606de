/// <summary>
/// ゲームパッドの複合キー codeキーコード
/// </summary>
public enum PadCrossKeyCode
{
    /// <summary>
    /// UP 0, DOWN 1, LEFT 2, RIGHT 3.
    /// </summary>
    UP,
    DOWN,
    LEFT,
    RIGHT
}
