/*
 * Builds the script window and its key-monitor panel, then starts the script and pause-watcher
 * threads and runs the window's message loop. The panel reaches the script, the threads and the
 * shared pause-key list through its Config.OwnerForm. ScriptFile opens this window on a folder's
 * main.sac, and ConsoleLineClearer blanks console lines from a stored row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Windows.Forms; 
using PABCSystem; 
using static PABCSystem.PABCSystem;
using System.Drawing; 
using System.Runtime.InteropServices; 
using StmParser;

using static ExprParser.ExprParser;
namespace ScriptExecutor
{
	public class ScriptExecutionForm : Form
	{
		#region StaticMembersDeclaration
		/// <summary>
		/// Reassigned by every call to InitializePauseKeys, it holds the single code 192, which
		/// RefreshKeyDisplay shows as "~".
		/// </summary>
		internal static byte[] DefaultPauseKeys; 
		#endregion
		
		#region ImportedFunctions 

		/// <summary>
		/// The panel treats the high bit 0x80 of this result as meaning the key is down.
		/// </summary>
		[DllImport("User32.dll", EntryPoint = "GetKeyState", CharSet = CharSet.Ansi)] 

		public static extern byte GetKeyState(byte nVirtKey); 

		#endregion 
		
		internal Script Script; 
		
		internal Thread ScriptThread; 
		
		internal Thread form_thr; 
		
		internal List<byte> pause_keys; 
		
		internal Thread pause_thr; 
		
		/// <summary>
        /// Initializes class' fields
        /// </summary>
        public void InitializePauseKeys()
        { 
        	DefaultPauseKeys = new byte[]{192}; 
        	pause_keys = Lst(DefaultPauseKeys); 
        }
		
		protected internal Script ScriptInstance 
		{ 
			get 
			{ 
				return Script; 
			} 
			set 
			{ 
				Script = value; 
			} 
		} 
		protected internal Thread ScriptWorker 
		{ 
			get 
			{ 
				return ScriptThread; 
			} 
			set 
			{ 
				ScriptThread = value; 
			} 
		} 
		protected internal Thread UiWorker 
		{ 
			get 
			{ 
				return form_thr; 
			} 
			set 
			{ 
				form_thr = value; 
			} 
		} 
		protected internal List<byte> PauseKeyCodes 
		{ 
			get 
			{ 
				return pause_keys; 
			} 
			set 
			{ 
				pause_keys = value; 
			} 
		} 
		protected internal Thread PauseWorker 
		{ 
			get 
			{ 
				return pause_thr; 
			} 
			set 
			{ 
				pause_thr = value; 
			} 
		} 

		/// <summary>
		/// SkipWhile uses this to drop the path segments before the first one equal to lib in any
		/// case.
		/// </summary>
		protected internal Boolean IsNotLibSegment(System.String a)
		{ 
			return a.ToLower() != "lib";
		} 
		/// <summary>
		/// Lays out the controls, wires the events and starts both threads, then blocks in
		/// Application.Run. The constructor returns only after the window closes.
		/// </summary>
		internal ScriptExecutionForm(string entry_point, ExecParams ep) 
		{ 
			InitializePauseKeys(); 
			var config = new EntryConfig(entry_point); 
			config.OwnerForm = this; 
			var frm = new KeyMonitorPanel(); 
			frm.Config = config; 
			try 
			{ 
				// The script is loaded from the first piece SmartSplit gives on '#', while
				// RunScript passes the whole entry point to Execute.
				Script = new Script(StmParser_implementation______.StmParser_implementation______.SmartSplit(frm.Config.entry_point,'#',2)[0]); 
				ScriptThread = new Thread(frm.RunScript); 
				form_thr = Thread.CurrentThread; 
				frm.Output = new RichTextBox(); 
				frm.Config.OwnerForm.Controls.Add(frm.Output); 
				frm.Output.ReadOnly = true; 
				frm.Output.WordWrap = false; 
				frm.Output.Font = new Font("Courier New",8); 
				frm.Output.Multiline = true; 
				// The output box is sized to 80 columns by 30 rows of a space in Courier New 8,
				// with each dimension rounded up by Ceil.
				using(var g = frm.Config.OwnerForm.CreateGraphics()) 
				frm.Output.Bounds = new Rectangle(10,10,Ceil(g.MeasureString(" ",frm.Output.Font).Width * 80),Ceil(g.MeasureString(" ",frm.Output.Font).Height * 30)); 
				frm.Runing = new CheckBox(); 
				frm.Config.OwnerForm.Controls.Add(frm.Runing); 
				frm.Runing.AutoSize = true; 
				frm.Runing.Text = LocaleData.LocaleData.Translate("Runing"); 
				frm.Runing.Checked = false; 
				frm.Runing.Top = 10; 
				frm.Runing.Left = (frm.Output.Right + 10); 
				frm.SetKey = new Button(); 
				frm.Config.OwnerForm.Controls.Add(frm.SetKey); 
				frm.SetKey.AutoSize = true; 
				frm.SetKey.Text = LocaleData.LocaleData.Translate("SetKey"); 
				frm.SetKey.Top = 10; 
				frm.SetKey.Left = (frm.Runing.Right + 10); 
				frm.Runing.Top = frm.Runing.Top + (frm.SetKey.Height - frm.Runing.Height) / 2; 
				frm.KeyList = new RichTextBox(); 
				frm.Config.OwnerForm.Controls.Add(frm.KeyList); 
				frm.KeyList.Top = (frm.SetKey.Bottom + 10); 
				frm.KeyList.Left = frm.Runing.Left; 
				frm.KeyList.Width = (frm.SetKey.Right - frm.Runing.Left); 
				frm.KeyList.ReadOnly = true; 
				frm.KeyList.WordWrap = false; 
				frm.KeyList.Multiline = true; 
				frm.Runing.Click+= frm.OnRunClick; 
				frm.NGetKeyState = GetKeyState; 
				frm.n_pause_keys = pause_keys; 
				frm.UpdateKeyList = frm.RefreshKeyDisplay; 
				// This fills the key list once from the default keys before the window shows.
				frm.UpdateKeyList(); 
				frm.SetKey.Click+= frm.OnSetKeyClick; 
				frm.Config.OwnerForm.Width = (frm.SetKey.Right + 25); 
				// Adding the frame's extra height, Height minus ClientSize.Height, makes the
				// client area end at the output box's bottom.
				frm.Config.OwnerForm.Height = (frm.Output.Bottom + frm.Config.OwnerForm.Height - frm.Config.OwnerForm.ClientSize.Height); 
				frm.Config.OwnerForm.Text = Path.GetFullPath(frm.Config.entry_point.Split(new[]{'#'},2)[0]); 
				// For example, C:\s\Lib\x\main.sac becomes "SAC: Lib\x\main.sac", keeping the
				// segment's own case, and C:\s\main.sac becomes "SAC: main.sac".
				if(frm.Config.OwnerForm.Text.ToLower().Contains("\\lib\\")) 
				{ 
					frm.Config.OwnerForm.Text = "SAC: "+PABCSystem_implementation______.PABCSystem_implementation______.JoinIntoString(frm.Config.OwnerForm.Text.Split('\\').SkipWhile(IsNotLibSegment),"\\"); 
				}
				else 
				{ 
					frm.Config.OwnerForm.Text = "SAC: "+frm.Config.OwnerForm.Text.Split('\\').Last(); 
				}
				pause_thr = new Thread(frm.MonitorPauseKeys); 
				// The handlers are attached before either thread starts, so output and suspension
				// reach the panel from the script's first step.
				Script.OutputHandler+= frm.AppendOutput; 
				Script.susp_called+= frm.UncheckRunning; 
				Script.stoped+= Halt; 
				ScriptThread.Start(); 
				pause_thr.Start(); 
				Application.Run(frm.Config.OwnerForm); 
			}
			catch(Exception exc) 
			{ 
				// Any failure while building or running prints the exception, waits for a line and
				// halts.
				Writeln(exc); 
				Readln(); 
				Halt(); 
			}
		} 
		/// <summary>
		/// Allows to create default-constructed ScriptExecutionForm
		/// </summary>
		protected internal ScriptExecutionForm() 
		{ 
			InitializePauseKeys(); 
		} 
	}
}
namespace SAC
{
	
	/// <summary>
	/// Holds a script folder's full path and its name, and NameFilter compares the lowered name.
	/// </summary>
	public class ScriptFile
	{
		internal string path; 
		
		internal string name; 
		
		/// <summary>
        /// Initializes class' fields
        /// </summary>
        public void InitializeDefaults()
        { 
        	if(string.IsNullOrEmpty(path)) path = ""; 
        	if(string.IsNullOrEmpty(name)) name = ""; 
        }

		#region StaticMethodsDeclaration
		[DllImport("kernel32.dll", EntryPoint = "FreeConsole", CharSet = CharSet.Ansi)] 
		public static extern void FreeConsole(); 

		#endregion
		/// <summary>
		/// Detaches the console, then opens the window on main.sac inside path. The program halts
		/// only after the constructor returns, once the window is closed.
		/// </summary>
		internal void Start() 
		{ 
			FreeConsole(); 
			new ScriptExecutor.ScriptExecutionForm($@"{path}\main.sac", new ScriptExecutor.ExecParams()); 
			Halt(); 
		} 
		internal ScriptFile(string fname) 
		{ 
			InitializeDefaults(); 
			var fi = new FileInfo(fname); 
			path = fi.FullName; 
			name = fi.Name; 
		} 
		/// <summary>
		/// Allows to create default-constructed ScriptFile
		/// </summary>
		protected internal ScriptFile() 
		{ 
			InitializeDefaults(); 
		} 
	}
	
	public class ConsoleLineClearer
	{
		public int CursorLine; 
		
		/// <summary>
        /// Initializes class' fields
        /// </summary>
        public void Initialize()
        { 
        }

		/// <summary>
		/// Clears the console from the stored line to the end of the window
		/// </summary>
		public void ClearLine()
		{ 
		   Console.SetCursorPosition(0,CursorLine); 
		   // With Program.WH 25, Program.WW 80 and CursorLine 20, this writes (25-20)*80-1 = 399
		   // spaces, and then the cursor goes back to the start of that line.
		   Write(new string(' ', (Program.WH-CursorLine) * Program.WW - 1)); 
		   Console.SetCursorPosition(0,CursorLine); 
		} 
		
		public ConsoleLineClearer() 
		{ 
			Initialize(); 
		} 
	}
}
