using System; 
using System.Collections.Generic;
using System.Linq;
using ExprParser; 
using PABCSystem;

using static ExprParser.ExprParser;
namespace StmParser
{ 
/// <summary>
/// Directive that lists further script files to load; every argument is taken as a file name.
/// </summary>
public class DrctFRef: DrctStmBase, IFileRefStm
{
public string[] FileNames; 
/// <summary>
/// Initializes class' fields
/// </summary>
public void InitializeFileRefs()
{ 
}
/// <summary>
/// Takes the names of the referenced files
/// </summary>
/// <param name="par">Array of operator's arguments</param> 
public DrctFRef(string[] par) 
{ 
InitializeFileRefs(); 
FileNames=par;
} 
/// <summary>
/// Allows to create default-constructed DrctFRef
/// </summary>
protected internal DrctFRef() 
{InitializeFileRefs();} 

/// <inheritdoc/> 
public IEnumerable<OptExprBase> GetRefs()
{ 
// Each name becomes a string literal expression. The sequence is lazy, so it reflects FileNames at
// the time it is enumerated.
return FileNames.Select(a=> new OptSLiteralExpr(a)); 
} 
}
}
