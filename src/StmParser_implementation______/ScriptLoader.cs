/*
 * Parses one file, with \r removed, into StmBlocks in TargetScript.Blocks. Text before any label
 * is keyed by the full path, and a "#loop" line starts the block keyed path + "#loop". A block
 * that does not end in a jump links to the following one through next.
 */
using PABCSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using StmParser;

using static ExprParser.ExprParser;

namespace StmParser_implementation______
{ 
public class ScriptLoader
{
public Script TargetScript; 
public HashSet<string> LoadedFiles; 
public void InitializeLoader()
{ 
}
public ScriptLoader()
{ 
InitializeLoader(); 
}
public void LoadFile(StmBlock sb, string fname) 
{
// A file already loaded is skipped, however its path is written, so mutual or repeated references
// load it only once. LoadedFiles and TargetScript must be set before calling.
if(!LoadedFiles.Add(Path.GetFullPath(fname))) return; 
var finfo = new FileInfo(fname); 
if(!finfo.Exists) throw new RefFileNotFound(sb, finfo.FullName); 
var full_fname = finfo.FullName; 
var fi = finfo.OpenRead(); 
var content = new StreamReader(fi).ReadToEnd(); 
var lines = PABCSystem_implementation______.PABCSystem_implementation______.Remove(content, new string[]{"\r"}).Split('\n'); 
fi.Close(); 
StmBlock last = new StmBlock(TargetScript); 
var label = full_fname; 
var part_index = 0; 
var was_jump = false; 
foreach(var l in lines) 
{ 
if(l != "") 
{
var curstm = StmParser_implementation______.SmartSplit(l,' ',2)[0];
if(curstm .StartsWith ("#"))
{
// User labels may not contain '%' because the generated continuation labels take the form "#%n".
if(curstm.Contains('%')) throw new InvalidLabelCharactersException(last, curstm, '%'); 
TargetScript.Blocks.Add(label,last);
last.fname = full_fname; 
// The lines after a jump up to this label were skipped, and no next link is made, so the new block
// is reached only by its label.
if(was_jump)
{
last.Seal(); 
last = new StmBlock(TargetScript);
was_jump = false; 
} 
else
{ 
last.next = new StmBlock(TargetScript);  
last.Seal(); 
last = last.next;} 
label = full_fname + curstm;
} 
else if(curstm != "" && !was_jump)
{ 
var t = StmBase.FromString(last, l, StmParser_implementation______.SmartSplit(l,' ',-1));
last.Statements.Add(t); 
if(t is ICallOper)
{ 
TargetScript.Blocks.Add(label, last); 
last.fname = full_fname; 
last.Seal(); 
last = new StmBlock(TargetScript); 
var op = t as ICallOper; 
op.JumpBl = last; 
// The continuation block gets labels such as path + "#%0", then "#%1", and so on.
label = full_fname + "#%" + part_index; 
part_index++; 
} 
else if(t is IJumpOper) was_jump = true; 
} 
} 
} 
last.fname = full_fname; 
last.Seal(); 
TargetScript.Blocks.Add(label,last); 
} 
}
}
