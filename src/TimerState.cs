namespace Velvotec
{
    // Events that drive the state machines A1 and A2
    public enum TimerState
    {
        START,
        MOUSECLICK,
        TIMEOUT,
        BUTTONPUSHED
    }
}
