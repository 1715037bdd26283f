/*
 * Direction of a move, with None as the default value 0.
 */
namespace Ralbebex.Mobile.Ui.Enums
{
    public enum MoveDirection
    {
        None, Up, Down
    }
}
