/*
 * getkeytrigger K V: the variable named V is 1 while the toggle state of the key K is on, else 0.
 */
namespace StmParser
{
    public class OperGetKeyTrigger : OperGetKey
    {
        public OperGetKeyTrigger(StmBlock sb, string[] par) : base(sb, par)
        {
            mask = 1;
        }
    }
}
