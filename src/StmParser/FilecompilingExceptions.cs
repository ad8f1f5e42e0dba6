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
        public StmBlock Sender;
        /// <summary>
        /// Extra data stored with an error; it starts empty.
        /// </summary>
        public Dictionary<string, object> ExtraInfo = new Dictionary<string, object>();

        public FileCompilingException(object Sender, string text, params KeyValuePair<string, object>[] d) :
            base($"Precompiling error in block {Sender}: " + text)
        {
            this.Source = Source;
        }
    }

    public partial class UndefinedDirectiveNameException : FileCompilingException
    {
    }

    public partial class UndefinedOperNameException : FileCompilingException
    {
    }

    public partial class RefFileNotFound : FileCompilingException
    {
    }

    public partial class InvalidLabelCharactersException : FileCompilingException
    {
    }

    public partial class RecursionTooBig : FileCompilingException
    {
    }

    public partial class InsufficientOperParamCount : FileCompilingException
    {
    }

    public partial class LabelNotFoundException : FileCompilingException
    {
    }

    public partial class InvalidSleepLengthException : FileCompilingException
    {
    }

    public partial class InvalidKeyCodeException : FileCompilingException
    {
    }

    public partial class InvalidMouseKeyCodeException : FileCompilingException
    {
    }

    public partial class InvalidCompNameException : FileCompilingException
    {
    }

}
