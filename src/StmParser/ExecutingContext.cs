/*
 * Keeps the state of one script run: the current block, the call stack and the numeric and string
 * variables. ExecuteNext is called in a loop; it runs blocks along their next links and resumes
 * from the call stack when a chain ends.
 */
using System.Collections.Generic;

namespace StmParser
{
    public class ExecutingContext
    {
        public Script ParentScript;
        public Stack<StmBlock> CallStack;
        public Dictionary<string, double> NumVars;
        public Dictionary<string, string> StrVars;
        public StmBlock curr;
        public int max_recursion;
        public ExecutingContext(Script scr, StmBlock entry_point, int max_recursion)
        {
            CallStack = new Stack<StmBlock>();
            NumVars = new Dictionary<string, double>();
            StrVars = new Dictionary<string, string>();
            this.ParentScript = scr;
            this.curr = entry_point;
            this.max_recursion = max_recursion;
        }
        /// <summary>
        /// On an empty stack bl is set to null and the result is false.
        /// </summary>
        public bool Pop(ref StmBlock bl)
        {
            var res = CallStack.Count > 0;
            if (res) bl = CallStack.Pop();
            else bl = null;
            return res;
        }
        /// <summary>
        /// After running a block, execution moves to its next block. When there is no current
        /// block, the top of the call stack becomes current, and false is returned once the stack
        /// is empty, which ends the run.
        /// </summary>
        public bool ExecuteNext()
        {
            if (curr != null)
            {
                curr.Execute?.Invoke(this);
                curr = curr.next;
                return true;
            }
            else
                return this.Pop(ref curr);
        }

        /// <summary>
        /// A variable lives in at most one dictionary: assigning a double removes any string value
        /// of that name, and assigning a string removes the number. Any other value, null included,
        /// clears both.
        /// </summary>
        public void SetVar(string vname, object val)
        {
            if (val is double)
            {
                StrVars.Remove(vname);
                NumVars[vname] = (double)val;
            }
            else if (val is string)
            {
                NumVars.Remove(vname);
                StrVars[vname] = (string)val;
            }
            else
            {
                NumVars.Remove(vname);
                StrVars.Remove(vname);
            }
        }

        /// <summary>
        /// The block is pushed before the check, so with a limit of 10000 the 10001st push throws.
        /// </summary>
        public void Push(StmBlock bl)
        {
            CallStack.Push(bl);
            if (CallStack.Count > max_recursion)
                throw new RecursionTooBig(ParentScript, max_recursion);
        }
    }
}
