/*
 * Base type carrying only the State enum the painter classes share.
 */
namespace ObbeRa.DrawControls
{
    public class ControlPainter
    {
        public enum State
        {
            Hot = 0,
            Normal = 1,
            Pressed = 2
        }
    }
}
