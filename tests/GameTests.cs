using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Telnorel;
using Xunit;
using Timer = System.Windows.Forms.Timer;

// Starts the game through its own constructor, plays it through the click wiring of its
// controls once its windows are up, and answers its message boxes.
public class GameTests
{
	b4p game;
	List<string> messages = new List<string>();
	Queue<DialogResult> answers = new Queue<DialogResult>();

	void Run(Action script)
	{
		Exception failure = null;
		game = (b4p)FormatterServices.GetUninitializedObject(typeof(b4p));
		Timer answer = new Timer();
		answer.Interval = 50;
		answer.Tick += delegate { Answer(); };
		answer.Start();
		EventHandler idle = null;
		idle = delegate
		{
			Application.Idle -= idle;
			try { script(); }
			catch (Exception e) { failure = e; }
			if (!game.quitFlag)
				game.mainForm.Close();
		};
		Application.Idle += idle;
		typeof(b4p).GetConstructor(new Type[] { typeof(string[]) }).Invoke(game, new object[] { new string[0] });
		answer.Dispose();
		if (failure != null)
			ExceptionDispatchInfo.Capture(failure).Throw();
	}

	void Answer()
	{
		foreach (Form form in Application.OpenForms)
			if (!(form is EnhancedControls.CEnhancedForm)) {
				messages.Add(form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
				form.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
				return;
			}
	}

	void Click(string name)
	{
		object control = game.htControls[name];
		if (control is MenuItem)
			((MenuItem)control).PerformClick();
		else
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
	}

	void Play(params int[] cells)
	{
		foreach (int cell in cells)
			Click("__main_image" + cell);
	}

	Color Picture(string name)
	{
		return ((Bitmap)((PictureBox)game.htControls[name]).Image).GetPixel(50, 50);
	}

	bool Shown(string name)
	{
		return ((Control)game.htControls[name]).Visible;
	}

	string Text(string name)
	{
		return ((Control)game.htControls[name]).Text;
	}

	[Fact]
	public void StartShowsTheGameWithTheSplashOverItAndEndsWithItsWindow()
	{
		Run(delegate
		{
			Assert.Equal("sheep VS wolf", game.mainForm.Text);
			Assert.Equal("Version 1.01", Text("__main_form2"));
			Assert.True(Shown("__main_form1") && Shown("__main_form2"));
			Assert.NotEqual(Shown("__main_image19"), Shown("__main_image20"));
			Assert.Equal("= 0", Text("__main_label1"));
			Assert.Equal("= 0", Text("__main_label2"));
			Assert.Empty(messages);
		});
		Assert.Empty(game.htControls);
	}
}
