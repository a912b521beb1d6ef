/*
 * Runs a MIDlet-based game inside a Windows Forms control and acts as its screen and keyboard.
 * StartGame fills Res's static fields with level, mesh and loader data, then starts the MIDlet;
 * StopGame destroys it. Key presses and releases go to the current displayable when it is a
 * Canvas, and each Paint clears to black and lets that Canvas draw. Input and painting do nothing
 * until displayable is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StarifficEditorGame.j2me_layer;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace StarifficEditorGame.j2me_layer
{
	/** 
	 * Control that hosts the running game.
	 */
	public class GameControl : System.Windows.Forms.UserControl
	{
		/** 
		 * Required designer variable.
		 */
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Static handle that always points at the most recently constructed control.
		/// </summary>
		public static StarifficEditorGame.j2me_layer.GameControl g_control;
		/// <summary>
		/// Keys currently held. Windows sends repeated KeyDown events while a key stays pressed,
		/// and this list drops them so the canvas sees one press per hold.
		/// </summary>
		private System.Collections.Generic.List<System.Windows.Forms.Keys> m_keys_down;
		public javax.microedition.midlet.MIDlet midlet;
		/// <summary>
		/// Receives input and paint calls only when it is a Canvas; null or any other type is
		/// ignored.
		/// </summary>
		public javax.microedition.lcdui.Displayable displayable;
		public System.Windows.Forms.Form owner_form;
		public GameControl()
		{
			this.m_keys_down = new System.Collections.Generic.List<System.Windows.Forms.Keys>();
			// Required for Win Form Designer support
			this.InitializeComponent();
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			// set flags for double-buffering
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
			g_control = this;
		}
		public virtual void StartGame(System.String export_path)
		{
			// Editor path: no level or mesh bytes are passed, and data comes through an
			// EditorLoader built from the export path.
			this.StartGame(new StarifficEditorGame.Main(), null, null, new StarifficEditorGame.j2me_layer.EditorLoader(export_path));
		}
		public virtual void StartGame(sbyte[] level_data, sbyte[] mesh_data)
		{
			this.StartGame(new StarifficEditorGame.Main(), level_data, mesh_data);
		}
		public virtual void StartGame(javax.microedition.midlet.MIDlet midlet, sbyte[] level_data, sbyte[] mesh_data)
		{
			this.StartGame(midlet, level_data, mesh_data, null);
		}
		public virtual void StartGame(javax.microedition.midlet.MIDlet midlet, sbyte[] level_data, sbyte[] mesh_data, StarifficEditorGame.DataLoader data_loader)
		{
			// Set before doStartApp, so they are already in place if the game reads them while
			// starting.
			StarifficEditorGame.Res.pc_mode = true;
			StarifficEditorGame.Res.pc_loader = data_loader;
			StarifficEditorGame.Res.editor_level_data = level_data;
			StarifficEditorGame.Res.editor_mesh_data = mesh_data;
			this.midlet = midlet;
			if (this.midlet != null)
			{
				try
				{
					this.midlet.doStartApp();
				}
				catch (System.Exception e)
				{
					// A failed start is printed to the error stream and not rethrown, so the
					// unlock below still runs.
					java.lang.System.err.println("START ERROR:");
					com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e).printStackTrace();
				}
				// HACK: pre-unlock all levels.
				try
				{
					// Any exception here, such as hiscores not being set, is wrapped and
					// discarded.
					StarifficEditorGame.Res.hiscores.all_levels_unlocked = true;
				}
				catch (System.Exception e)
				{
					com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				}
			}
		}
		public virtual void StopGame()
		{
			if (this.midlet != null)
			{
				try
				{
					this.midlet.doDestroyApp(true);
				}
				catch (System.Exception e)
				{
					java.lang.System.err.println("DESTROY ERROR:");
					com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e).printStackTrace();
				}
			}
			// Cleared even when destroy fails, so a second StopGame call does nothing.
			this.midlet = null;
		}
		/** 
		 * Clean up any resources being used.
		 */
		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/** 
		 * Required method for Designer support - do not modify 
		 * the contents of this method with the code editor.
		 */
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// GameControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "GameControl";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GameControl_KeyUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.GameControl_Paint);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GameControl_KeyDown);
			this.ResumeLayout(false);
		}
		private void GameControl_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (this.m_keys_down.Contains(e.KeyCode))
			{
				return;
			}
			this.m_keys_down.Add(e.KeyCode);
			if (this.displayable == null)
			{
				return;
			}
			if ((displayable is javax.microedition.lcdui.Canvas))
			{
				javax.microedition.lcdui.Canvas c = (javax.microedition.lcdui.Canvas)displayable;
				// 0 marks a press and 1 a release; the Windows Keys value is passed as the key
				// code.
				c.doKeyEvent((int)e.KeyCode, 0);
			}
		}
		private void GameControl_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.m_keys_down.Remove(e.KeyCode);
			// Releasing Escape closes the hosting form only when editor level data and an owner
			// form are both set. The release is never forwarded to the canvas, although the press
			// was.
			if (e.KeyCode.Equals(System.Windows.Forms.Keys.Escape))
			{
				if (StarifficEditorGame.Res.editor_level_data != null && this.owner_form != null)
				{
					this.StopGame();
					this.owner_form.Close();
				}
			}
			else 
			{
				if (this.displayable == null)
				{
					return;
				}
				if ((displayable is javax.microedition.lcdui.Canvas))
				{
					javax.microedition.lcdui.Canvas c = (javax.microedition.lcdui.Canvas)displayable;
					c.doKeyEvent((int)e.KeyCode, 1);
				}
			}
		}
		private void GameControl_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics g = e.Graphics;
			// Areas the canvas leaves undrawn stay black, and a new Graphics wraps this paint's
			// context each time.
			g.FillRectangle(System.Drawing.Brushes.Black, 0, 0, this.Width, this.Height);
			if (displayable == null || (!(this.displayable is javax.microedition.lcdui.Canvas)))
			{
				return;
			}
			javax.microedition.lcdui.Canvas c = (javax.microedition.lcdui.Canvas)this.displayable;
			c.doPaint(new javax.microedition.lcdui.Graphics(g));
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			// Windows Forms normally takes arrow keys for focus movement, so they never reach
			// KeyDown; claiming them as input keys delivers them to the game.
			if (keyData.Equals(System.Windows.Forms.Keys.Left) || keyData.Equals(System.Windows.Forms.Keys.Right) || keyData.Equals(System.Windows.Forms.Keys.Up) || keyData.Equals(System.Windows.Forms.Keys.Down))
			{
				return true;
			}
			else 
			{
				return base.IsInputKey(keyData);
			}
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
