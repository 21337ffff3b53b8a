/*
 * A read-only, multiline, non-wrapping text box with its own context menu for copy and select all.
 * Copy is enabled only while text is selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

sealed class ReadOnlyTextBox : AutoScrollTextBox
{
	IContainer components;
	ContextMenu _menu;
	ToolStripMenuItem _menuCopy, _menuAll;

	public ReadOnlyTextBox()
	{
		InitializeComponent();
		_menu.OpeningHandler+=_menu_Opening;
		_menuCopy.Click+=_menuCopy_Click;
		_menuAll.Click+=_menuAll_Click;
	}

	void InitializeComponent()
	{
		components=new Container();
		_menu=new ContextMenu();
		_menuCopy=new ToolStripMenuItem();
		_menuAll=new ToolStripMenuItem();
		components.Add(_menu);
		_menu.SuspendLayout();
		this.SuspendLayout();
		//
		_menu.Name=ResourceStrings.GetString(119289);
		_menu.Items.AddRange(new ToolStripItem[] { _menuCopy, _menuAll });
		//
		_menuCopy.Name=ResourceStrings.GetString(119252);
		_menuCopy.Text=ResourceStrings.GetString(119259);
		_menuCopy.ShortcutKeys=Keys.Control|Keys.C;
		//
		_menuAll.Name=ResourceStrings.GetString(119287);
		_menuAll.Text=ResourceStrings.GetString(119411);
		_menuAll.ShortcutKeys=Keys.Control|Keys.A;
		//
		ContextMenuStrip=_menu;
		BackColor=SystemColors.Window;
		BorderStyle=BorderStyle.None;
		Font=new Font(ResourceStrings.GetString(119192), 7.95f);
		Multiline=true;
		ReadOnly=true;
		ScrollBars=ScrollBars.Both;
		WordWrap=false;
		Name=ResourceStrings.GetString(119238);
		_menu.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	protected override void Dispose(bool a)
	{
		if(a)
			components?.Dispose();
		base.Dispose(a);
	}

	void _menu_Opening(object a, CancelEventArgs b)
	{
		// Checked on every opening, since the selection can change between openings.
		_menuCopy.Enabled=SelectionLength>0;
	}

	void _menuCopy_Click(object a, EventArgs b) => Copy();
	void _menuAll_Click(object a, EventArgs b) => SelectAll();
}
