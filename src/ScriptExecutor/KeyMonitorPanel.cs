/*
 * Runs a loaded script on a worker thread and lets the user pause and resume it from a checkbox or
 * from a recorded key combination. The form's constructor fills in every field before it starts
 * the threads. The script thread suspends itself at once, and MonitorPauseKeys, on its own thread,
 * toggles it each time the whole combination is pressed and released. OnSetKeyClick records a new
 * combination while that watcher thread is suspended.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms; 
using PABCSystem; 
using static PABCSystem.PABCSystem;
using System.Runtime.InteropServices;
using StmParser;

using static ExprParser.ExprParser;
namespace ScriptExecutor 
{ 
public class KeyMonitorPanel
{
public EntryConfig Config; 

public RichTextBox Output; 

public CheckBox Runing; 

public Button SetKey; 

public RichTextBox KeyList; 

public GetKeyState NGetKeyState; 

/// <summary>
/// This is the same list object as the form's pause_keys, so a recorded combination takes effect in
/// MonitorPauseKeys. OnSetKeyClick locks it while rewriting it.
/// </summary>
public List<byte> n_pause_keys; 

public UpdateKeyList UpdateKeyList; 
public void Initialize()
{ 
}
public KeyMonitorPanel()
{ 
Initialize(); 
}

		/// <summary>
		/// Runs the script on its own thread
		/// </summary>
		public void RunScript()
		{ 
		   try 
		   { 
		       // The script thread suspends itself before running, so nothing executes until the
		       // checkbox or the key combination resumes it.
		       Config.OwnerForm.ScriptThread.Suspend(); 
		       Config.OwnerForm.Script.Execute(Config.entry_point); 
		   }
		   catch(Exception exc) 
		   { 
		       Writeln(exc); 
		       Readln(); 
		       Halt(); 
		   }
		} 

		/// <summary>
		/// Resumes or suspends the script when the checkbox is clicked
		/// </summary>
		public void OnRunClick(Object sender,EventArgs e)
		{ 
		   // This acts only while the checkbox is enabled. During key recording the checkbox is
		   // disabled and AutoCheck is off, so clicks change nothing.
		   if(Runing.Enabled) 
		   if(Runing.Checked) Config.OwnerForm.ScriptThread.Resume(); 
		   else Config.OwnerForm.ScriptThread.Suspend(); 
		} 
        
        /// <summary>
		/// Shows the current pause keys
		/// </summary>
		public void RefreshKeyDisplay()
		{ 
		   var s = ""; 
		   foreach(var n_pause_key in n_pause_keys) 
		   { 
		       s+=$"{n_pause_key} : "; 
		       switch(n_pause_key) 
		       { 
		           case 9: s+="Tab"; break;  
		           case 20: s+="CapsLock"; break;  
		           case 27: s+="Esc"; break;  
		           case 91: s+="Win";break; 
		           case 144: s+="NumLock";break; 
		           case 16: s+="Shift";break; 
		           case 160: s+="LShift";break; 
		           case 161: s+="RShift";break; 
		           case 17: s+="Ctrl";break; 
		           case 162: s+="LCtrl";break; 
		           case 163: s+="RCtrl";break; 
		           case 18: s+="Alt";break; 
		           case 164: s+="LAlt";break; 
		           case 165: s+="RAlt";break; 
		           case 192: s+="~";break; 
		           // Codes 65-90 and 48-57 are shown as the character ChrAnsi gives for them, and
		           // 96 to 105 become NUMPAD0 to NUMPAD9.
		           case var _ when n_pause_key >= 65 && n_pause_key <= 90: 
		           case var _ when n_pause_key >= 48 && n_pause_key <= 57: 
		               s+=ChrAnsi(n_pause_key); 
		               break; 
		           case var _ when n_pause_key >= 96 && n_pause_key <= 105: 
		               s+=$"NUMPAD{n_pause_key-96}"; 
		               break; 
		           default: 
		               s+="?"; break; 
		       } 
		       s+="\n"; 
		   } 
		   // Each key adds a line ending in \n, so Split yields one extra empty piece, and two
		   // keys give 3*13+5 = 44. The cap, Output.Bottom minus KeyList.Top, keeps the list from
		   // reaching below the output box.
		   KeyList.Height = Min(s.Split('\n').Length * 13 + 5,Output.Height - KeyList.Top + Output.Top); 
		   KeyList.Text = s; 
		} 
		/// <summary>
		/// Records a new pause key combination
		/// </summary>
		public void OnSetKeyClick(Object sender,EventArgs e)
		{ 
		   // Recording runs on a new thread so its Sleep polling does not hold up the window's
		   // thread, and the lock lets only one recording run at a time.
		   new Thread(()=> 
		   { 
		       if(SetKey.Enabled)  
		       lock(n_pause_keys) 
		       { 
		           SetKey.Enabled = false; 
		           Runing.Enabled = false; 
		           Runing.AutoCheck = false; 
		           KeyList.Focus(); 
		           Config.OwnerForm.pause_thr.Suspend(); 
		           // This is a lazy query, so each Any or ToList reads GetKeyState for all 256
		           // codes again and keeps those with the high bit 0x80 set, that is, keys held
		           // down. The two waits first let every key be released and then wait for a
		           // press.
		           var seq = SeqGen(256, n=> (byte)n).Where(a=> (NGetKeyState(a) & 0x80)==0x80); 
		           while(seq.Any()) Sleep(1); 
		           while(!seq.Any()) Sleep(1); 
		           var keys = seq.ToList(); 
		           var keys_set = new HashSet<byte>(); 
		           // While any key is held, the sorted union of every key seen so far replaces the
		           // list. For example, holding 17, adding 192 and then releasing both gives [17,
		           // 192].
		           while(keys.Any()) 
		           { 
		               keys_set.UnionWith(keys); 
		               n_pause_keys.Clear(); 
		               n_pause_keys.AddRange(PABCSystem_implementation______.PABCSystem_implementation______.Sorted(keys_set)); 
		               UpdateKeyList(); 
		               Sleep(10); 
		               keys = seq.ToList(); 
		           } 
		           Config.OwnerForm.pause_thr.Resume(); 
		           Runing.AutoCheck = true; 
		           SetKey.Enabled = true; 
		           Runing.Enabled = true; 
		       } 
		   }).Start(); 
		} 

    	/// <summary>
		/// Watches the pause keys and starts or pauses the script
		/// </summary>
		public void MonitorPauseKeys()
		{ 
		   // Each pass waits for the whole combination to be held and then released, and resumes
		   // the script if it is stopped. It then waits for the same press and release and
		   // suspends the script. The first two waits also end once Runing is checked, and the
		   // last two once it is unchecked. CurrentPressedKeys starts empty, so every pause key
		   // first counts as up, and with an empty list all waits end at once.
		   while(true) 
		   { 
		       try 
		       { 
		           var poll_state = new KeyPollState(); 
		           poll_state.Owner = this; 
		           poll_state.CurrentPressedKeys = new List<byte>(); 
		           var pressed_keys = SeqGen(256, it=> (byte)it).Where(a=> (NGetKeyState(a) & 0x80)==0x80); 
		           while(Config.OwnerForm.pause_keys.Any(poll_state.IsPauseKeyUp) && !Runing.Checked) 
		           { 
		               Sleep(1); 
		               poll_state.CurrentPressedKeys = pressed_keys.ToList(); 
		           } 
		           while(Config.OwnerForm.pause_keys.Any(poll_state.IsPauseKeyDown) && !Runing.Checked) 
		           { 
		               Sleep(1); 
		               poll_state.CurrentPressedKeys = pressed_keys.ToList(); 
		           } 
		           if(!Runing.Checked) 
		           { 
		               Config.OwnerForm.ScriptThread.Resume(); 
		               Runing.Checked = true; 
		           } 
		           while(Config.OwnerForm.pause_keys.Any(poll_state.IsResumeKeyUp) && Runing.Checked) 
		           { 
		               Sleep(1); 
		               poll_state.CurrentPressedKeys = pressed_keys.ToList(); 
		           } 
		           while(Config.OwnerForm.pause_keys.Any(poll_state.IsResumeKeyDown) && Runing.Checked) 
		           { 
		               Sleep(1); 
		               poll_state.CurrentPressedKeys = pressed_keys.ToList(); 
		           } 
		           if(Runing.Checked) 
		           { 
		               Config.OwnerForm.ScriptThread.Suspend(); 
		               Runing.Checked = false; 
		           } 
		       }
		       catch(Exception exc) 
		       { 
		           Writeln(exc); 
		           Readln(); 
		           Halt(); 
		       }
		   } 
		} 
        
        /// <summary>
		/// Appends a line to the output box
		/// </summary>
		public void AppendOutput(string s)
		{ 
		   // The script's thread hands the line to the window's thread, which alone draws the box.
		   if(Output.InvokeRequired) Output.Invoke(new Action<string>(AppendOutput), s); 
		   else Output.Text+= s + "\n"; 
		} 
        
        /// <summary>
		/// Marks the script as not running
		/// </summary>
		public void UncheckRunning()
		{ 
		   Runing.Checked=false; 
		} 
} 
}
