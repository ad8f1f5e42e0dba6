using System; 

using static PABCSystem.PABCSystem;
namespace SAC 
{ 
/// <summary>
/// Matches items whose lower-cased name equals ExpectedName.
/// </summary>
public class NameFilter
{

public String ExpectedName; 

        /// <summary>
        /// Initializes class' fields
        /// </summary>
        public void InitializeFilter()
        { 
        	if(ExpectedName==null) ExpectedName = ""; 
        } 
        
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
public NameFilter() 
{ 
InitializeFilter(); 
} 
}
}
