using PABCSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using StmParser;

using static ExprParser.ExprParser;

namespace StmParser_implementation______
{ 
/// <summary>
/// Decides whether a block is plain, meaning it was not seen as a jump target and does not end in a
/// jump or call.
/// </summary>
public class BlockFilter
{
public HashSet<StmBlock> prev_njbs; 
public void InitializeFilter()
{ 
}
public BlockFilter()
{ 
InitializeFilter(); 
}
public bool IsPlainBlock(StmBlock sb)
      {
          // An empty block ends in no jump, so it is plain. The non-short-circuit '|' evaluates
          // both sides.
          return !(prev_njbs.Contains(sb)|sb.Statements.LastOrDefault() is IJumpCallOper);
      }
}
}
