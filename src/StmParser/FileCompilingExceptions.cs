/*
 * Errors raised while a script is being built or run, all sharing one message format.
 */
using System;
using System.Collections.Generic;

namespace StmParser
{
    /// <summary>
    /// The message begins with Sender's text, so every derived error names where it happened.
    /// </summary>
    public abstract class FileCompilingException : Exception
    {
        /// <summary>
        /// Holds the sender only when it is an StmBlock; for any other sender object, or null, this
        /// field is null, though the sender's text still appears in the message.
        /// </summary>
        public StmBlock Sender;
        /// <summary>
        /// Extra data stored with an error; it starts empty.
        /// </summary>
        public Dictionary<string, object> ExtraInfo = new Dictionary<string, object>();

        /// <summary>
        /// The message uses the sender's ToString, so a null sender leaves an empty name before the
        /// colon.
        /// </summary>
        public FileCompilingException(object Sender, string text, params KeyValuePair<string, object>[] d) :
            base($"Precompiling error in block {Sender}: " + text)
        {
            this.Sender = Sender as StmBlock;
            // The field initializer has already run, so ExtraInfo exists here. A repeated key
            // keeps its last value instead of throwing, and passing no pairs leaves the dictionary
            // empty.
            foreach (var kv in d) ExtraInfo[kv.Key] = kv.Value;
        }
    }

    public partial class UndefinedDirectiveNameException : FileCompilingException
    {
        public UndefinedDirectiveNameException(StmBlock sb, string text) : base(sb, $"undefined directive \"{text}\"") { }
    }

    public partial class UndefinedOperNameException : FileCompilingException
    {
        public UndefinedOperNameException(StmBlock sb, string name) : base(sb, $"undefined operator \"{name}\"") { }
    }

    public partial class RefFileNotFound : FileCompilingException
    {
        public RefFileNotFound(StmBlock sb, string fname) : base(sb, $"referenced file \"{fname}\" not found") { }
    }

    public partial class InvalidLabelCharactersException : FileCompilingException
    {
        public InvalidLabelCharactersException(StmBlock sb, string label, char c) : base(sb, $"label \"{label}\" holds the invalid character '{c}'") { }
    }

    public partial class RecursionTooBig : FileCompilingException
    {
        /// <summary>
        /// The Script is passed as a plain object, so Sender is set only if Script is an StmBlock.
        /// </summary>
        public RecursionTooBig(Script script, int max) : base(script, $"more than {max} calls are nested") { }
    }

    public partial class InsufficientOperParamCount : FileCompilingException
    {
        /// <summary>
        /// par holds the operator name first and its arguments after it, and min counts the name as
        /// well. For min 3 and a par of length 2, the message reads "at least 2 arguments, 1
        /// given". An empty par throws IndexOutOfRangeException while the base arguments are built.
        /// </summary>
        public InsufficientOperParamCount(StmBlock sender, int min, string[] par) : base(sender, $"operator \"{par[0]}\" takes at least {min - 1} arguments, {par.Length - 1} given") { }
    }

    public partial class LabelNotFoundException : FileCompilingException
    {
        public LabelNotFoundException(StmBlock sb, string label) : base(sb, $"label \"{label}\" not found") { }
    }

    public partial class InvalidSleepLengthException : FileCompilingException
    {
        public InvalidSleepLengthException(StmBlock sb, int ms) : base(sb, $"sleep length {ms} is negative") { }
    }

    public partial class InvalidKeyCodeException : FileCompilingException
    {
        public InvalidKeyCodeException(StmBlock sb, int code) : base(sb, $"key code {code} is not in 0..255") { }
    }

    public partial class InvalidMouseKeyCodeException : FileCompilingException
    {
        public InvalidMouseKeyCodeException(StmBlock sb, int code) : base(sb, $"mouse key code {code} is not 1, 2 or 4") { }
    }

    public partial class InvalidCompNameException : FileCompilingException
    {
        /// <summary>
        /// The name is quoted exactly as received, so stray spaces or casing show in the message.
        /// </summary>
        public InvalidCompNameException(StmBlock sb, string name) : base(sb, $"unknown comparison \"{name}\"") { }
    }

}
