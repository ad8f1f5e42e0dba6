using System; 
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms; 
using PABCSystem; 
using static PABCSystem.PABCSystem;
using StmParser;






using static ExprParser.ExprParser;
namespace ScriptExecutor 
{ 
/// <summary>
/// The latest snapshot of pressed keys, used as predicates over the pause-key list.
/// </summary>
public class KeyPollState
{//POJO class generation...
public KeyMonitorPanel Owner; 

public List<byte> CurrentPressedKeys; 
///!Initializes class' fields
#region POJO_arbitrary
public void Initialize()
{ 
}
#endregion
/// <summary>
/// POJO class generation
/// </summary>
/// <returns>Created instance of KeyPollState</returns>
public KeyPollState()
{ 
Initialize(); 
}
#region ConstructorExtensions 
#endregion
#region generated_lambdas
public Boolean IsPauseKeyUp(byte a)
{ 
return !CurrentPressedKeys.Contains(a); 
} 
public Boolean IsPauseKeyDown(byte a)
{ 
return CurrentPressedKeys.Contains(a); 
} 
public Boolean IsResumeKeyUp(byte a)
{ 
return !CurrentPressedKeys.Contains(a); 
} 
public Boolean IsResumeKeyDown(byte a)
{ 
return CurrentPressedKeys.Contains(a); 
} 
#endregion
#region InheritedMethodsOverriding 
#endregion
} 
}
