/*
 * Holds the latest snapshot of pressed codes, which MonitorPauseKeys refreshes and tests through
 * these predicates via Any over the pause keys.
 */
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
public class KeyPollState
{
public KeyMonitorPanel Owner; 

public List<byte> CurrentPressedKeys; 
public void Initialize()
{ 
}
public KeyPollState()
{ 
Initialize(); 
}
/// <summary>
/// The Up methods test that a code is absent from the snapshot, and the Down methods that it is
/// present.
/// </summary>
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
} 
}
