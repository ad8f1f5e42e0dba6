using System; 

using static PABCSystem.PABCSystem;
namespace SAC 
{ 
/// <summary>
/// Matches items whose lower-cased name equals ExpectedName.
/// </summary>
public class NameFilter
{//POJO class generation...

public String ExpectedName; 

#region POJO_arbitrary 
        /// <summary>
        /// Initializes class' fields
        /// </summary>
        public void InitializeFilter()
        { 
        	if(ExpectedName==null) ExpectedName = ""; 
        } 
        
#endregion
/// <summary>
/// Checks whether the script's name matches the expected name
/// </summary>
/// <returns>True when the names match</returns>
/// <param name="a">Script to check</param> 
public Boolean MatchesScript(ScriptFile a)
{ 
// Only the item's name is lower-cased, so an ExpectedName containing capitals never matches.
return a.name.ToLower() == ExpectedName; 
} 
/// <summary>
/// Checks whether the library's name matches the expected name
/// </summary>
/// <returns>True when the names match</returns>
/// <param name="a">Library to check</param> 
public Boolean MatchesLib(Lib a)
{ 
return a.name.ToLower() == ExpectedName; 
} 
/// <summary>
/// POJO class generation
/// </summary>
/// <returns>Created instance of NameFilter</returns>
public NameFilter() 
{ 
InitializeFilter(); 
} 
#region ConstructorExtensions 
#endregion
}
}
