/*
 * Kinds of statements that the loader and the optimizer treat specially.
 */
using System.Collections.Generic;

namespace StmParser
{
    /// <summary>
    /// An operator that ends its block.
    /// </summary>
    public interface IJumpCallOper
    {
    }

    /// <summary>
    /// An operator with no fall-through: the loader drops the lines after it up to the next label.
    /// </summary>
    public interface IJumpOper : IJumpCallOper
    {
    }

    /// <summary>
    /// An operator that goes on after itself: JumpBl is the block of the lines after it, which the
    /// loader sets.
    /// </summary>
    public interface ICallOper : IJumpCallOper
    {
        StmBlock JumpBl { get; set; }
    }

    /// <summary>
    /// A statement that names files to load.
    /// </summary>
    public interface IFileRefStm
    {
        IEnumerable<ExprParser.OptExprBase> GetRefs();
    }
}
