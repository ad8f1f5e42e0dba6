using System; 

namespace ScriptExecutor 
{ 
/// <summary>
/// Execution options passed to the executor window.
/// </summary>
public struct ExecParams
{
public Boolean debug;
/// <summary>
/// Resets the debug flag
/// </summary>
public void ResetDebug()
{  
debug=false;
} 
/// <summary>
/// Initializes class' fields
/// </summary>
public void ClearState()
{  
} 
}
}
