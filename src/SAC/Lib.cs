/*
 * A library folder under "lib", entered through its main.sac like a script folder.
 */
namespace SAC
{
    public class Lib : ScriptFile
    {
        internal Lib(string fname) : base(fname) { }
    }
}
