// Replaces the Basic4ppc runtime's EnhancedControls: the forms, images, labels and menus
// that src/b4p.cs builds, written on the real Windows Forms from how b4p.cs calls them.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Telnorel;
namespace EnhancedControls
{
	public class CEnhancedForm : Form
	{
	private b4p b4p;
	public string name;
	public Graphics graphics;
	public CEnhancedForm(b4p b4p)
	{
		this.b4p = b4p;
		ClientSize = new Size(480, 640);
		BackgroundImage = new Bitmap(480, 640);
		graphics = Graphics.FromImage(BackgroundImage);
		FormClosing += new FormClosingEventHandler(form_Closing);
		FormClosed += new FormClosedEventHandler(form_Closed);
	}
	public void AddEvents()
	{
		if (b4p.htSubs.ContainsKey(name + "_click"))
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, "Click", name + "_click");
	}
	public void show()
	{
		if (b4p.mainForm == null) {
			b4p.mainForm = this;
			b4p.shownForm = this;
		}
		Show();
		// the menu bar takes its room from the client area once the window is made
		ClientSize = new Size(480, 640);
		BringToFront();
	}
	public void close()
	{
		Close();
	}
	private void form_Closing(object sender, FormClosingEventArgs e)
	{
		if (this != b4p.mainForm && !b4p.quitFlag) {
			e.Cancel = true;
			Hide();
		}
	}
	private void form_Closed(object sender, FormClosedEventArgs e)
	{
		if (this == b4p.mainForm)
			b4p.CloseProgram();
	}
	}

	public class CEnhancedImage : PictureBox
	{
	private b4p b4p;
	public string name;
	public CEnhancedImage(b4p b4p)
	{
		this.b4p = b4p;
	}
	public string MyImageMode
	{
		set { SizeMode = (PictureBoxSizeMode)Enum.Parse(typeof(PictureBoxSizeMode), value.Substring(1)); }
	}
	public Bitmap MyBitmap
	{
		get { return (Bitmap)Image; }
		set { Image = value; }
	}
	public void AddEvents()
	{
		if (b4p.htSubs.ContainsKey(name + "_click"))
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, "Click", name + "_click");
	}
	}

	public class CEnhancedLabel : Label
	{
	public string name;
	public CEnhancedLabel(b4p b4p)
	{
	}
	}

	public class CEnhancedMenu : MenuItem
	{
	private b4p b4p;
	public string name;
	public CEnhancedMenu(b4p b4p)
	{
		this.b4p = b4p;
	}
	public void AddToObject(string formName)
	{
		Form form = (Form)b4p.htControls[formName];
		if (form.Menu == null)
			form.Menu = new MainMenu();
		form.Menu.MenuItems.Add(this);
	}
	public void AddEvents()
	{
		if (b4p.htSubs.ContainsKey(name + "_click"))
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, "Click", name + "_click");
	}
	}

	public class CEnhancedObject
	{
	private b4p b4p;
	public Hashtable htShemotAzamim;
	public CEnhancedObject(b4p b4p)
	{
		this.b4p = b4p;
	}
	public void AddRunTimeEvent(object control, string name, string eventName, string subName)
	{
		b4p.del0 sub = (b4p.del0)b4p.htSubs[subName];
		control.GetType().GetEvent(eventName).AddEventHandler(control, new EventHandler(delegate(object o, EventArgs e)
		{
			b4p.sender = name;
			sub();
		}));
	}
	}
}
