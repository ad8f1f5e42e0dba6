/*
 * The callbacks a Script raises to its host: when the run ends, for each output line, and when the
 * script suspends itself.
 */
namespace StmParser
{
    public delegate void StopCallback();
    public delegate void OutputCallback(string s);
    public delegate void SuspendCallback();
}
