using System; 
using ExprParser; 
using PABCSystem;

using static ExprParser.ExprParser;
namespace StmParser
{ 
/// <summary>
/// Evaluates one value expression and passes its result to the script's output handler.
/// </summary>
public class OperOutput: OperStmBase
{
public InputSValue OutputValue; 
/// <summary>
/// Initializes class' fields
/// </summary>
public void InitializeOutput()
{ 
}
/// <summary>
/// Builds the operator from its arguments
/// </summary>
/// <param name="sb">Holder of the instruction</param> 
/// <param name="par">Array of operator's arguments</param> 
/// <exception cref="InsufficientOperParamCount">When Count of params is less than minimal</exception> 
public OperOutput(StmBlock sb, string[] par) 
{ 
InitializeOutput(); 
if(par.Length < 2) throw new InsufficientOperParamCount(sb, 2, par);
// The second argument is parsed as a value expression bound to the block that holds this operator.
OutputValue = new DInputSValue(par[1], sb); 
} 
/// <summary>
/// Allows to create default-constructed OperOutput
/// </summary>
protected internal OperOutput() 
{InitializeOutput();} 

/// <summary>
/// Sends the calculated value to the script's output
/// </summary>
/// <param name="ec">Executing context</param>
internal void Calc(ExecutingContext ec)
{
// The handler is read into a local first so the null check and the call see the same delegate.
var so = ec.ParentScript.OutputHandler;
if(so != null) so(OutputValue.res);
}

/// <inheritdoc/> 
public override Action<ExecutingContext> GetCalc()
{ 
// Delegate order matters: the value is computed first, then Calc reads its result.
return OutputValue.GetCalc() + new Action<ExecutingContext>(Calc); 
} 
}
}
