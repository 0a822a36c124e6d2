/*
 * Plays the game end to end without a user. Run makes a bare b4p object and schedules the test
 * script for the first idle moment. It starts a 50 ms timer that answers dialogs, then runs the
 * b4p constructor on that same object, so the script reaches the game through the fields the
 * constructor fills. The helpers look controls up by name in htControls, and each dialog's text is
 * logged in messages and answered from answers.
 */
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
// controls once its windows are up, and answers its message boxes (Mono's MessageBox form).
public class GameTests
{
	b4p game;
	/// <summary>
	/// Each entry is a dialog's title, a colon and a space, then its message text, in the order the
	/// dialogs appeared.
	/// </summary>
	List<string> messages = new List<string>();
	/// <summary>
	/// Replies are handed out one per dialog, in queue order; once the queue is empty, every dialog
	/// gets OK.
	/// </summary>
	Queue<DialogResult> answers = new Queue<DialogResult>();

	void Run(Action script)
	{
		Exception failure = null;
		// No constructor runs here, so game already points at the instance that the constructor
		// below fills, and the idle script can use it.
		game = (b4p)FormatterServices.GetUninitializedObject(typeof(b4p));
		// Timer ticks still arrive inside a modal dialog's loop, so a click that opens a message
		// box returns only after Answer has set its result.
		Timer answer = new Timer();
		answer.Interval = 50;
		answer.Tick += delegate { Answer(); };
		answer.Start();
		EventHandler idle = null;
		idle = delegate
		{
			// The handler removes itself first, so the script runs once, on the first idle after
			// the windows are up.
			Application.Idle -= idle;
			// The exception is kept and rethrown after the constructor returns, with its own stack
			// trace, so the test fails on the script's error.
			try { script(); }
			catch (Exception e) { failure = e; }
			// Closing the main form ends the game, because the main form's FormClosed handler
			// calls CloseProgram.
			if (!game.quitFlag)
				game.mainForm.Close();
		};
		Application.Idle += idle;
		typeof(b4p).GetConstructor(new Type[] { typeof(string[]) }).Invoke(game, new object[] { new string[0] });
		// The timer is disposed only after the constructor has returned.
		answer.Dispose();
		if (failure != null)
			ExceptionDispatchInfo.Capture(failure).Throw();
	}

	/// <summary>
	/// Any open form that is not a CEnhancedForm is taken to be a message box. msgbox_text is a
	/// private field of Mono's MessageBox form. Setting DialogResult closes that form, and each
	/// tick answers at most one dialog.
	/// </summary>
	void Answer()
	{
		foreach (Form form in Application.OpenForms)
			if (!(form is EnhancedControls.CEnhancedForm)) {
				messages.Add(form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
				form.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
				return;
			}
	}

	/// <summary>
	/// For controls, the protected OnClick is invoked by reflection. This raises the Click event
	/// that AddRunTimeEvent wired to the game's sub, with no real mouse input.
	/// </summary>
	void Click(string name)
	{
		object control = game.htControls[name];
		if (control is MenuItem)
			((MenuItem)control).PerformClick();
		else
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
	}

	/// <summary>
	/// The nine board cells are __main_image6 to __main_image14, in rows 6-8, 9-11 and 12-14, as
	/// the lines array below shows.
	/// </summary>
	void Play(params int[] cells)
	{
		foreach (int cell in cells)
			Click("__main_image" + cell);
	}

	/// <summary>
	/// Pieces are compared by one pixel at (50, 50), so each picture must be at least 51 by 51
	/// pixels.
	/// </summary>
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
			// Exactly one turn marker is shown, and the tests read image19 shown as the wolf's
			// turn.
			Assert.NotEqual(Shown("__main_image19"), Shown("__main_image20"));
			Assert.Equal("= 0", Text("__main_label1"));
			Assert.Equal("= 0", Text("__main_label2"));
			Assert.Empty(messages);
		});
		// By the time Run returns, the program has ended and its control table must be empty.
		Assert.Empty(game.htControls);
	}

	[Fact]
	public void AMovePassesTheTurnAndATakenCellChangesNothing()
	{
		Run(delegate
		{
			bool wolf = Shown("__main_image19");
			// image16 is read as the wolf's piece and image15 as the sheep's.
			Color piece = Picture(wolf ? "__main_image16" : "__main_image15");
			Color other = Picture(wolf ? "__main_image15" : "__main_image16");
			Play(6);
			Assert.Equal(piece, Picture("__main_image6"));
			Assert.Equal(other, Picture("__main_image3"));
			Assert.Equal(!wolf, Shown("__main_image19"));
			Assert.Equal(wolf, Shown("__main_image20"));
			// A second click on a taken cell must leave the pictures and the turn unchanged.
			Play(6);
			Assert.Equal(piece, Picture("__main_image6"));
			Assert.Equal(other, Picture("__main_image3"));
			Assert.Equal(!wolf, Shown("__main_image19"));
		});
	}

	[Fact]
	public void ThreeInARowWinsScoresAndLocksTheBoard()
	{
		Run(delegate
		{
			bool wolf = Shown("__main_image19");
			// Moves alternate, so the starter gets 6, 7 and 8, a full row, while the other side
			// holds only 9 and 10.
			Play(6, 9, 7, 10, 8);
			Assert.Equal(new[] { wolf ? "Win!: Wolf ate the Sheep!!!" : "Win!: Sheep escaped and its safe now!!!" }, messages);
			// label2 counts the wolf's wins and label1 the sheep's.
			Assert.Equal(wolf ? "= 1" : "= 0", Text("__main_label2"));
			Assert.Equal(wolf ? "= 0" : "= 1", Text("__main_label1"));
			Assert.Equal(wolf, Shown("__main_image19"));
			// After a win, the free cell 14 stays as image17, the empty picture, and no new
			// message appears.
			Play(14);
			Assert.Equal(Picture("__main_image17"), Picture("__main_image14"));
			Assert.Single(messages);
		});
	}

	[Fact]
	public void EachOfTheEightLinesWinsOnItsThirdPiece()
	{
		int[][] lines = { new[] { 6, 7, 8 }, new[] { 9, 10, 11 }, new[] { 12, 13, 14 }, new[] { 6, 9, 12 },
			new[] { 7, 10, 13 }, new[] { 8, 11, 14 }, new[] { 6, 10, 14 }, new[] { 12, 10, 8 } };
		Run(delegate
		{
			for (int i = 0; i < lines.Length; i++) {
				// others holds the six cells off the line. For example, for {6, 7, 8} it starts 9,
				// 10, so the second player's two pieces never make a line.
				int[] others = Enumerable.Range(6, 9).Except(lines[i]).ToArray();
				// menu1 restarts the board before each line, while the message count keeps
				// growing.
				Click("__main_menu1");
				Play(lines[i][0], others[0], lines[i][1], others[1]);
				Assert.Equal(i, messages.Count);
				Play(lines[i][2]);
				Assert.Equal(i + 1, messages.Count);
			}
		});
	}

	[Fact]
	public void AboutShowsTheCopyrightAndAClickClosesTheSplash()
	{
		Run(delegate
		{
			Click("__main_menu3");
			Assert.Equal(new[] { "About: Copyright by DordeZo\n\r\n\rhttp://dadisppc.example" }, messages);
			// A click on image18 hides the splash form2.
			Click("__main_image18");
			Assert.False(Shown("__main_form2"));
			Assert.True(Shown("__main_form1"));
		});
	}

	[Fact]
	public void RestartEmptiesTheBoardShowsTheSplashAgainAndKeepsTheScores()
	{
		Run(delegate
		{
			Click("__main_image18");
			bool wolf = Shown("__main_image19");
			Play(6, 9, 7, 10, 8);
			// Restart must clear all nine cells to the empty picture, show the splash again and
			// leave both scores as they were.
			Click("__main_menu1");
			Color empty = Picture("__main_image17");
			for (int cell = 6; cell <= 14; cell++)
				Assert.Equal(empty, Picture("__main_image" + cell));
			Assert.NotEqual(Shown("__main_image19"), Shown("__main_image20"));
			Assert.True(Shown("__main_form2"));
			Assert.Equal(wolf ? "= 1" : "= 0", Text("__main_label2"));
			Assert.Equal(wolf ? "= 0" : "= 1", Text("__main_label1"));
			Play(6);
			Assert.NotEqual(empty, Picture("__main_image6"));
			Assert.Single(messages);
		});
	}

	[Fact]
	public void ExitEndsTheProgram()
	{
		Run(delegate
		{
			Click("__main_menu2");
			Assert.True(game.quitFlag);
			Assert.Empty(game.htControls);
		});
	}

	[Fact]
	public void AnErrorAsksToContinueAndNoEndsTheProgram()
	{
		// The first error box is answered Yes, to go on, and the second No, which must end the
		// program.
		answers.Enqueue(DialogResult.Yes);
		answers.Enqueue(DialogResult.No);
		Run(delegate
		{
			// The sub is called straight from htSubs, and these arguments make it fail with the
			// runtime's error box.
			b4p.del2 play = (b4p.del2)game.htSubs["__main_play"];
			play("4", "1");
			Assert.StartsWith("Basic4ppc: An error occurred on sub __main_play.", messages[0]);
			Assert.EndsWith("Continue?", messages[0]);
			Assert.True(Shown("__main_form1"));
			play("4", "1");
			Assert.Equal(2, messages.Count);
			Assert.True(game.quitFlag);
			Assert.Empty(game.htControls);
		});
	}
}
