/*
 * Input values that yield a result, optionally give a run-time action, and can be simplified
 * against known variable names.
 */
using System;
using System.Collections.Generic;

namespace StmParser
{
    public abstract class InputValue
    {
        public abstract object GetRes();

        /// <summary>
        /// By default no action runs for this value.
        /// </summary>
        public virtual Action<ExecutingContext> GetCalc()
        {
            return null;
        }

        /// <summary>
        /// By default the value is kept as it is.
        /// </summary>
        public virtual InputValue Optimize(List<string> nvn, List<string> svn)
        {
            return this;
        }
    }

    public abstract class InputSValue : InputValue
    {
        /// <summary>
        /// Holds the string result, empty until set.
        /// </summary>
        public string res;
        public InputSValue()
        {
            if (string.IsNullOrEmpty(res)) res = "";
        }
        public override object GetRes()
        {
            return res;
        }
    }


    /// <summary>
    /// A fixed string value given at construction.
    /// </summary>
    public class SInputSValue : InputSValue
    {
        public SInputSValue(string res)
        {
            this.res = res;
        }
    }
}
