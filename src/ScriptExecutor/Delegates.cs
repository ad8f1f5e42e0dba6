/*
 * Callbacks the key monitor uses: reading a key's state, and showing the pause keys again.
 */
namespace ScriptExecutor
{
    public delegate byte GetKeyState(byte nVirtKey);
    public delegate void UpdateKeyList();
}
