using System; 
using System.Windows.Forms; 
using PABCSystem; 
using static PABCSystem.PABCSystem;
using StmParser;

using static ExprParser.ExprParser;
namespace ScriptExecutor 
{ 
/// <summary>
/// The entry point, a file path optionally followed by '#' and a label, together with the window
/// that runs it.
/// </summary>
public class EntryConfig
{
public String entry_point;
public ScriptExecutionForm OwnerForm;
public void InitializeEntry()
{ 
	// A null entry point becomes an empty string.
	if((entry_point == null))entry_point = "";
}
/// <summary>
/// Sets the entry point
/// </summary>
/// <param name="_entry_point">_entry_point</param> 
public EntryConfig(String _entry_point)
{ 
InitializeEntry(); 
entry_point= _entry_point;} 
/// <summary>
/// Allows to create default-constructed EntryConfig
/// </summary>
protected internal EntryConfig() 
{InitializeEntry();} 

} 
}
