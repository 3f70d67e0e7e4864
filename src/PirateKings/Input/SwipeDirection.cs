/*
 * The four directions a swipe can be reported in.
 */
namespace PirateKings.Input
{
    public enum SwipeDirection
    {
        Left,
        Right,
        Up,
        Down
    }
}
