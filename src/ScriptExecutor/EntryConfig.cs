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
{//POJO class generation... 
public String entry_point;
public ScriptExecutionForm OwnerForm;
///!Initializes class' fields
#region POJO_arbitrary
public void InitializeEntry()
{ 
	// A null entry point becomes an empty string.
	if((entry_point == null))entry_point = "";
}
#endregion
/// <summary>
/// POJO class creation support
/// </summary>
/// <returns>Created instance of EntryConfig</returns>
/// <param name="_entry_point">_entry_point</param> 
public EntryConfig(String _entry_point)
{ 
InitializeEntry(); 
entry_point= _entry_point;} 
#region ConstructorExtensions 
#endregion
/// <summary>
/// Allows to create default-constructed EntryConfig
/// </summary>
/// <returns>A new instance of EntryConfig</returns>
protected internal EntryConfig() 
{InitializeEntry();} 

#region InheritedMethodsOverriding 
#endregion
} 
}
