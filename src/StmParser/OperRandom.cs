using System; 
using ExprParser; 
using PABCSystem;

using static ExprParser.ExprParser;
namespace StmParser
{ 
/// <summary>
/// Stores a fresh random value into the named script variable when run. The second argument is the
/// variable name; the first is not read here.
/// </summary>
public class OperRandom: OperStmBase
{
public string vname; 
/// <summary>
/// Initializes class' fields
/// </summary>
public void InitializeVariable()
{ 
	if((vname == null))vname = "";
}
/// <summary>
/// Builds the operator from its arguments
/// </summary>
/// <param name="sb">Holder of the instruction</param> 
/// <param name="par">Array of operator's arguments</param> 
/// <exception cref="InsufficientOperParamCount">When Count of params is less than minimal</exception> 
public OperRandom(StmBlock sb, string[] par) 
{ 
InitializeVariable(); 
if(par.Length < 2) throw new InsufficientOperParamCount(sb, 2, par);
vname = par[1]; 
} 
/// <summary>
/// Allows to create default-constructed OperRandom
/// </summary>
protected internal OperRandom() 
{InitializeVariable();} 

/// <inheritdoc/> 
public override Action<ExecutingContext> GetCalc()
{ 
return ec=> 
{ 
// The variable is written on every execution, so a jump back to this operator overwrites the
// previous value.
ec.SetVar(vname, PABCSystem.PABCSystem.Random()); 
}; 
} 
}
}
