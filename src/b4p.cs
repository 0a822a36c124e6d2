/*
 * Runs a small two-player game on a 3×3 board where the wolf ("W") and the sheep ("S") take turns
 * claiming cells, and it keeps a running score of wins for each side. The constructor builds every
 * form and picture control in initialize, sets the game variables in _globals, and then starts a
 * round in __main_app_start. Each cell click calls __main_play with a row and column string. That
 * call writes into the shared matrix, redraws the cell through __main_changepic, asks
 * __main_isvictory for a winner, and hands the turn to the other side. Every sub catches its own
 * exceptions and reports them through ShowError, which pauses running timers while the user
 * decides whether to go on.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Timer = System.Windows.Forms.Timer;
namespace Telnorel
{
	public class b4p
	{
	/// <summary>
	/// Every number is parsed and formatted with this fixed culture, and user overrides are turned
	/// off. A value such as "1.5" therefore reads the same whatever regional settings the device
	/// has.
	/// </summary>
	public static System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("en-US", false);
	public EnhancedControls.CEnhancedForm mainForm;
	public EnhancedControls.CEnhancedForm shownForm;
	public EnhancedControls.CEnhancedObject CEnhancedObject;
	public System.Drawing.Color transColor = Color.Violet;
	public SolidBrush foreBrush = new SolidBrush( Color.Violet );
	/// <summary>
	/// Maps each sub name to a del0/del2 delegate. initialize fills it, and the lookup is by exact
	/// name string.
	/// </summary>
	public Hashtable htSubs = new Hashtable();
	/// <summary>
	/// Maps each control's name string to the control object. ShowError, CloseProgram and
	/// AddRuntimeEvent all walk or index this table, so a control that is never added here is left
	/// out of timer pausing and disposal.
	/// </summary>
	public Hashtable htControls = new Hashtable();
	public System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
	public System.Collections.CaseInsensitiveComparer caseNotCompare;
	public System.Collections.Comparer caseCompare;
	public CCompareNumbers numbersCompare;
	/// <summary>
	/// Once set, ShowError returns at once without asking again. That keeps a cascade of errors
	/// after the user has chosen to quit from raising more dialogs.
	/// </summary>
	public bool quitFlag = false;
	private Other Other;
	public string sender = "";
	private string[] localVars;
	public string dateFormat;
	public string timeFormat;
	/// <summary>
	/// Directory of the running assembly. The constructor strips its URI prefix when present.
	/// </summary>
	public string b4pdir;
	/// <summary>
	/// Kept as the string "true" or "false" rather than a bool. It becomes "false" only for a
	/// file-path CodeBase on a platform other than WinCE.
	/// </summary>
	private string cPPC;
	public Thread tdRunning;
	public Hashtable htStreams = new Hashtable();
	public System.Exception lastError;
	/// <summary>
	/// Wires a handler sub to a control event at run time, with the control looked up by name.
	/// Controls implementing IEnhancedControl register the event themselves; anything else,
	/// including a name missing from the table (for which the Hashtable yields null), goes to
	/// CEnhancedObject, which also receives the name.
	/// </summary>
	private void AddRuntimeEvent( string name, string eventName, string subName )
	{
	if ( htControls[name] is IEnhancedControl ) {
	( (IEnhancedControl)htControls[ name ] ).AddRunTimeEvent( eventName, subName );
	}
	else {
	CEnhancedObject.AddRunTimeEvent( htControls[ name ], name, eventName, subName );
	}
	}
	/// <summary>
	/// String equality in which an empty string and "0" count as equal in either order. So ("",
	/// "0") and ("0", "") both give true, while ("0", "00") gives false.
	/// </summary>
	public bool CompareEqual( string lSide, string rSide )
	{
		if ((lSide== ""  && rSide == "0")  || (lSide == "0"   &&  rSide == ""))
			return true;
		else
			return lSide == rSide;
	}
	/// <summary>
	/// Like CompareEqual, but only an empty left side matches a "0" right side. ("", "0") gives
	/// true and ("0", "") gives false.
	/// </summary>
	public bool LCompareEqual( string lSide, string rSide )
	{
		if ((lSide == ""  && rSide == "0"))
			return true;
		else
			return lSide == rSide;
	}
	/// <summary>
	/// The mirror of LCompareEqual: only a "0" left side matches an empty right side. ("0", "")
	/// gives true and ("", "0") gives false.
	/// </summary>
	public bool RCompareEqual( string lSide, string rSide )
	{
		if ((lSide == "0" && rSide == ""))
			return true;
		else
			return lSide == rSide;
	}
	/// <summary>
	/// Reports an error raised inside subName and returns true when the program should stop, false
	/// when it should carry on. The cursor is reset first so a wait cursor does not stay up behind
	/// the dialog.
	/// </summary>
	public bool ShowError(System.Exception ex,string subName)
	{
		Cursor.Current = Cursors.Default;
		if (quitFlag)
			return true;
		// Collects only the timers that were running and stops them. After a Yes answer exactly
		// those are restarted, and timers that were already off stay off.
		ArrayList tim = new ArrayList();
		object o;
		foreach(DictionaryEntry de in htControls) {
			o = de.Value;
			if (o is Timer) {
				if (((Timer)o).Enabled) {
					((Timer)o).Enabled = false;
					tim.Add(o);
				}
			}
		}
		string str = "An error occurred on sub " + subName + ".\r\n\r\n" +  ex.Message + "\r\nContinue?";
		// A No answer marks the program as quitting and closes mainForm, if one has been set. A
		// Yes answer resumes the paused timers.
		if (MessageBox.Show(str,"Basic4ppc",MessageBoxButtons.YesNo,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1)==DialogResult.No)
		{
			quitFlag = true;
			if (mainForm != null)
				mainForm.Close();
			return true;
		} else {
			foreach(Timer t in tim) {
				t.Enabled = true;
			}
			return false;
		}
	}
	/// <summary>
	/// Shuts the program down by marking it as quitting, dropping the shown form, clearing
	/// htShemotAzamim, and closing and forgetting every stream in htStreams. It then releases every
	/// control in htControls.
	/// </summary>
	public void CloseProgram()
	{
	quitFlag = true;
	shownForm = null;
	if (CEnhancedObject.htShemotAzamim != null)
		CEnhancedObject.htShemotAzamim.Clear();
	foreach (DictionaryEntry de in htStreams) {
		((IStream)de.Value).Close();
	}
	htStreams.Clear();
	object o;
	// Other forms are closed, but mainForm is not closed here. Timers are stopped before disposal
	// so none fires on a half-released object.
	foreach(DictionaryEntry de in htControls) {
	o = de.Value;
	if (o is EnhancedControls.CEnhancedForm  && o != mainForm) {
		((EnhancedControls.CEnhancedForm)o).Close();
	}
	else if (o is Timer) {
		((Timer)o).Enabled = false;
	}
	// A failure while disposing one control is swallowed, so the loop still reaches the remaining
	// controls before the table is cleared.
	try {
	if (o != null && o is System.IDisposable) {
		((System.IDisposable)o).Dispose();
	}
	}catch {}
	}
	htControls.Clear();
	System.GC.Collect();
	Cursor.Current = Cursors.Default;
	}
	/// <summary>
	/// One shared generator, used by __main_app_start to pick which side moves first.
	/// </summary>
	private System.Random rnd = new System.Random();
	/// <summary>
	/// All work happens in the b4p constructor, which builds the UI and runs the message loop
	/// before returning.
	/// </summary>
	static void Main(string[] args)
		{
		 new b4p(args);
		}
		
	/// <summary>
	/// Delegate shapes for the subs stored in htSubs, keyed by parameter count. Every sub takes and
	/// returns strings.
	/// </summary>
	public delegate string del0();
	public delegate string del1(string a);
	public delegate string del2(string a,string b);
	public delegate string del3(string a,string b,string c);

		/// <summary>
		/// Forms, pictures, labels and menus of the game. initialize creates and positions them,
		/// and later code assumes they are non-null.
		/// </summary>
		EnhancedControls.CEnhancedForm __main_form1;

		EnhancedControls.CEnhancedImage __main_image20;

		EnhancedControls.CEnhancedImage __main_image19;

		EnhancedControls.CEnhancedLabel __main_label2;

		EnhancedControls.CEnhancedLabel __main_label1;

		EnhancedControls.CEnhancedImage __main_image5;

		EnhancedControls.CEnhancedImage __main_image4;

		EnhancedControls.CEnhancedImage __main_image17;

		EnhancedControls.CEnhancedImage __main_image16;

		EnhancedControls.CEnhancedImage __main_image15;

		EnhancedControls.CEnhancedImage __main_image14;

		EnhancedControls.CEnhancedImage __main_image13;

		EnhancedControls.CEnhancedImage __main_image12;

		EnhancedControls.CEnhancedImage __main_image11;

		EnhancedControls.CEnhancedImage __main_image10;

		EnhancedControls.CEnhancedImage __main_image9;

		EnhancedControls.CEnhancedImage __main_image8;

		EnhancedControls.CEnhancedImage __main_image7;

		EnhancedControls.CEnhancedImage __main_image6;

		EnhancedControls.CEnhancedImage __main_image3;

		EnhancedControls.CEnhancedImage __main_image1;

		EnhancedControls.CEnhancedMenu __main_menu1;

		EnhancedControls.CEnhancedMenu __main_menu2;

		EnhancedControls.CEnhancedForm __main_form2;

		EnhancedControls.CEnhancedImage __main_image18;

		EnhancedControls.CEnhancedMenu __main_menu3;
		/// <summary>
		/// Command-line arguments, stored by the constructor.
		/// </summary>
		private string[] var__main_args;

		/// <summary>
		/// Side whose turn it is: "W" or "S" during play, "-" before the first pick.
		/// __main_isvictory tests lines against this value.
		/// </summary>
		private string var__main_p = "";

		/// <summary>
		/// Sheep win count kept as a numeric string. __main_isvictory parses it, adds one and
		/// writes it back.
		/// </summary>
		private string var__main_s = "";

		/// <summary>
		/// Wolf win count, handled the same way as var__main_s.
		/// </summary>
		private string var__main_w = "";

		/// <summary>
		/// Winner of the current round: "-" while none, otherwise "W" or "S". Only _globals and the
		/// Restart menu set it back to "-".
		/// </summary>
		private string var__main_vic = "";

		/// <summary>
		/// Result of the random first-player draw, either "1" or "2".
		/// </summary>
		private string var__main_n = "";

		/// <summary>
		/// Board of 3×3 strings indexed [row, column]. "." marks a free cell, "W" or "S" a claimed
		/// one, and "x" a board locked after a win. It is typed as object and cast to string[,]
		/// wherever it is read.
		/// </summary>
		private object var__main_matrix;
	/// <summary>
	/// Startup order matters: initialize must create the controls before _globals and
	/// __main_app_start touch them. Any exception during this sequence shows a load error in a
	/// message box instead of ending with an unhandled exception.
	/// </summary>
	public b4p(string[] args)
	{
	try {
	CEnhancedObject = new EnhancedControls.CEnhancedObject(this);
	Other = new Other(this);
	dateFormat = "MM/dd/yyyy";
	timeFormat = "HH:mm";
	tdRunning = Thread.CurrentThread;
	// CodeBase is a URI, so the directory name still carries a "file:\" prefix, which is removed
	// below.
	b4pdir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
	cPPC = "true";
	// Remove(0, 6) drops the six characters of "file:\" so b4pdir becomes a plain path.
	if (b4pdir.StartsWith("file:\\")){
	b4pdir = b4pdir.Remove(0,6);
	if(System.Environment.OSVersion.Platform != System.PlatformID.WinCE){ cPPC = "false";}
	}
	var__main_args = args; 
	initialize();
	_globals();
	__main_app_start();
	// Enters the message loop only when shownForm is non-null. Otherwise the constructor returns
	// and Main ends.
	if (shownForm != null)
			Application.Run(shownForm);
	}
	catch (System.Exception ex) {
	MessageBox.Show("Error loading program.\n" + ex.Message,"Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
	}
	}
	/// <summary>
	/// Sets the starting values of the game variables: no winner, no side chosen, both scores "0",
	/// and an all-free board. Its return value is always "".
	/// </summary>
	string _globals()
	{
	var__main_n = "0";

	var__main_p = "-";

	var__main_vic = "-";

	// The 0×0 array is replaced at once by the 3×3 board of "." on the next line.
	var__main_matrix = new String[0, 0];
	var__main_matrix = new String[,] {{ ".", ".", ".", },{ ".", ".", ".", },{ ".", ".", ".", }}; 

	var__main_w = "0";

	var__main_s = "0";
	return "";
    }
	/// <summary>
	/// Clicking the full-size picture on the second form closes that form.
	/// </summary>
	private string __main_image18_click(){
	try {
		__main_form2.close();
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image18_click");
	return "";
	}
	}
	/// <summary>
	/// Click sub with an empty body; it only returns "".
	/// </summary>
	private string __main_image4_click(){
	try {
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image4_click");
	return "";
	}
	}
	/// <summary>
	/// Cell subs pass row then column as strings. image6–8 are row 1, image9–11 row 2 and
	/// image12–14 row 3, with columns 1–3 from left to right, matching their Left/Top positions.
	/// </summary>
	private string __main_image12_click(){
	try {
		__main_play("3","1");
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image12_click");
	return "";
	}
	}
	private string __main_image7_click(){
	try {
		__main_play("1","2");
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image7_click");
	return "";
	}
	}
	private string __main_image8_click(){
	try {
		__main_play("1","3");
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image8_click");
	return "";
	}
	}
	private string __main_image11_click(){
	try {
		__main_play("2","3");
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image11_click");
	return "";
	}
	}
	private string __main_image6_click(){
	try {
		__main_play("1","1");
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image6_click");
	return "";
	}
	}
	/// <summary>
	/// Copies the current side's picture, held in the hidden image3, into the cell picture at row
	/// x, column y. Because the right side of each LCompareEqual is never "0", every test here is
	/// plain string equality. A pair outside "1".."3" matches no branch and changes nothing.
	/// </summary>
	private string __main_changepic(string var__main_x,string var__main_y){
	try {
	if ((LCompareEqual(var__main_x,"1") && LCompareEqual(var__main_y,"1"))) {
		__main_image6.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image3.MyBitmap));
	}
	else if ((LCompareEqual(var__main_x,"1") && LCompareEqual(var__main_y,"2"))) {
		__main_image7.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image3.MyBitmap));
	}
	else if ((LCompareEqual(var__main_x,"1") && LCompareEqual(var__main_y,"3"))) {
		__main_image8.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image3.MyBitmap));
	}
	else if ((LCompareEqual(var__main_x,"2") && LCompareEqual(var__main_y,"1"))) {
		__main_image9.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image3.MyBitmap));
	}
	else if ((LCompareEqual(var__main_x,"2") && LCompareEqual(var__main_y,"2"))) {
		__main_image10.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image3.MyBitmap));
	}
	else if ((LCompareEqual(var__main_x,"2") && LCompareEqual(var__main_y,"3"))) {
		__main_image11.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image3.MyBitmap));
	}
	else if ((LCompareEqual(var__main_x,"3") && LCompareEqual(var__main_y,"1"))) {
		__main_image12.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image3.MyBitmap));
	}
	else if ((LCompareEqual(var__main_x,"3") && LCompareEqual(var__main_y,"2"))) {
		__main_image13.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image3.MyBitmap));
	}
	else if ((LCompareEqual(var__main_x,"3") && LCompareEqual(var__main_y,"3"))) {
		__main_image14.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image3.MyBitmap));
	}
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_changepic");
	return "";
	}
	}
	/// <summary>
	/// Restart: puts the round state back to its starting values while keeping the win counts, then
	/// begins a new round.
	/// </summary>
	private string __main_menu1_click(){
	try {
		var__main_n = "0";

		var__main_p = "-";

		var__main_vic = "-";

		// The new board clears both the "x" lock left by a win and any cells claimed during an
		// unfinished round.
		var__main_matrix = new String[,] {{ ".", ".", ".", },{ ".", ".", ".", },{ ".", ".", ".", }};
		__main_app_start();
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_menu1_click");
	return "";
	}
	}
	private string __main_image13_click(){
	try {
		__main_play("3","2");
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image13_click");
	return "";
	}
	}
	/// <summary>
	/// Starts a round. Every cell and image3 get the blank picture from image17, and both turn
	/// indicators are hidden. A random first side is chosen, and both forms are shown, first form1
	/// and then form2.
	/// </summary>
	private string __main_app_start(){
	try {
		__main_image6.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		__main_image7.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		__main_image8.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		__main_image9.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		__main_image10.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		__main_image11.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		__main_image12.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		__main_image13.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		__main_image14.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		// image3 is reset too, and a few lines below it receives the first side's picture.
		__main_image3.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image17.MyBitmap));
		// The string comparison always evaluates to false, so this simply hides the indicator.
		__main_image19.Visible = ( "false".ToLower(cul) == "true");
		__main_image20.Visible = ( "false".ToLower(cul) == "true");
		// Next(1, 3) excludes its upper bound, so n is "1" or "2". "1" lets the wolf start, with
		// image16 copied into image3 and image19 shown; "2" lets the sheep start, with image15 and
		// image20.
		var__main_n = rnd.Next(1, 3).ToString(cul);
		if (LCompareEqual(var__main_n,"1")) {
			var__main_p = "W";
			__main_image3.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image16.MyBitmap));
			__main_image19.Visible = ( "true".ToLower(cul) == "true");
		}
		else {
			var__main_p = "S";
			__main_image3.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image15.MyBitmap));
			__main_image20.Visible = ( "true".ToLower(cul) == "true");
		}
		__main_form1.show();
		__main_form2.show();
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_app_start");
	return "";
	}
	}
	private string __main_menu3_click(){
	try {
		((int)(MessageBox.Show("Copyright by DordeZo" + '\n'.ToString(cul) + '\r'.ToString(cul) + '\n'.ToString(cul) + '\r'.ToString(cul) + "http://dadisppc.example","About",MessageBoxButtons.OK,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1))).ToString(cul);
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_menu3_click");
	return "";
	}
	}
	/// <summary>
	/// Exit menu: closes the main game form.
	/// </summary>
	private string __main_menu2_click(){
	try {
		__main_form1.close();
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_menu2_click");
	return "";
	}
	}
	private string __main_image14_click(){
	try {
		__main_play("3","3");
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image14_click");
	return "";
	}
	}
	private string __main_image9_click(){
	try {
		__main_play("2","1");
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image9_click");
	return "";
	}
	}
	/// <summary>
	/// Plays one move at row x, column y, each given as "1".."3". Strings are parsed as doubles and
	/// shifted down by one, so ("2", "3") addresses matrix[1, 2]. An empty string parses as 0,
	/// which gives index -1; the resulting exception is caught and reported through ShowError.
	/// </summary>
	private string __main_play(string var__main_x,string var__main_y){
	try {
	// The move only takes effect on a free "." cell. Claimed cells and the "x" cells of a locked
	// board ignore the click, so the turn does not pass.
	if ((CompareEqual(((string[,])var__main_matrix)[(int)((var__main_x == ""  ? 0 : double.Parse(var__main_x, cul))-1),(int)((var__main_y == ""  ? 0 : double.Parse(var__main_y, cul))-1)], ".") == true)) {
		((string[,])var__main_matrix)[(int)((var__main_x == ""  ? 0 : double.Parse(var__main_x, cul))-1),(int)((var__main_y == ""  ? 0 : double.Parse(var__main_y, cul))-1)] = var__main_p;
		__main_changepic(var__main_x,var__main_y);
		// The turn passes only while no one has won. The indicator pictures and image3 switch to
		// the other side. After a win, or when __main_isvictory fails and returns "", p stays
		// unchanged. A full board with no line also passes the turn, but no free cell remains, so
		// play stops until Restart.
		if (LCompareEqual(__main_isvictory(),"-")) {
			if (LCompareEqual(var__main_p,"W")) {
				var__main_p = "S";
				__main_image3.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image15.MyBitmap));
				__main_image19.Visible = ( "false".ToLower(cul) == "true");
				__main_image20.Visible = ( "true".ToLower(cul) == "true");
			}
			else {
				var__main_p = "W";
				__main_image3.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image16.MyBitmap));
				__main_image19.Visible = ( "true".ToLower(cul) == "true");
				__main_image20.Visible = ( "false".ToLower(cul) == "true");
			}
		}
	}
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_play");
	return "";
	}
	}
	/// <summary>
	/// Checks whether the side in var__main_p holds any of the eight lines: three rows, three
	/// columns and two diagonals. Only the side that just moved is tested. Cells never hold "" or
	/// "0", so CompareEqual acts as plain equality here.
	/// </summary>
	private string __main_isvictory(){
    string _var_result = "";
	try {
	// Each line check only sets var__main_vic and never clears it. More than one completed line
	// gives the same result as one.
	if ((CompareEqual(((string[,])var__main_matrix)[0,0], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[0,1], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[0,2], var__main_p) == true)) {
		var__main_vic = var__main_p;
	}
	}
	}
	if ((CompareEqual(((string[,])var__main_matrix)[1,0], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[1,1], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[1,2], var__main_p) == true)) {
		var__main_vic = var__main_p;
	}
	}
	}
	if ((CompareEqual(((string[,])var__main_matrix)[2,0], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[2,1], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[2,2], var__main_p) == true)) {
		var__main_vic = var__main_p;
	}
	}
	}
	if ((CompareEqual(((string[,])var__main_matrix)[0,0], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[1,0], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[2,0], var__main_p) == true)) {
		var__main_vic = var__main_p;
	}
	}
	}
	if ((CompareEqual(((string[,])var__main_matrix)[0,1], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[1,1], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[2,1], var__main_p) == true)) {
		var__main_vic = var__main_p;
	}
	}
	}
	if ((CompareEqual(((string[,])var__main_matrix)[0,2], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[1,2], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[2,2], var__main_p) == true)) {
		var__main_vic = var__main_p;
	}
	}
	}
	if ((CompareEqual(((string[,])var__main_matrix)[0,0], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[1,1], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[2,2], var__main_p) == true)) {
		var__main_vic = var__main_p;
	}
	}
	}
	if ((CompareEqual(((string[,])var__main_matrix)[2,0], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[1,1], var__main_p) == true)) {
	if ((CompareEqual(((string[,])var__main_matrix)[0,2], var__main_p) == true)) {
		var__main_vic = var__main_p;
	}
	}
	}
	// On a win the scoring runs once, and the board is then filled with "x". Example: a wolf win
	// with var__main_w "0" parses to 0, adds 1 and writes "1", so label2 shows "= 1".
	if ((LCompareEqual(var__main_vic,"-") == false)) {
	if ((LCompareEqual(var__main_p,"W") == true)) {
		__main_image3.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image16.MyBitmap));
		((int)(MessageBox.Show("Wolf ate the Sheep!!!","Win!",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1))).ToString(cul);
		// The counts are stored as strings in the invariant en-US form, parsed with an empty
		// string treated as 0.
		var__main_w = ((( var__main_w == ""  ? 0 : double.Parse(var__main_w, cul))+1)).ToString(cul);
		__main_label2.Text = "= " + var__main_w;
	}
	if ((LCompareEqual(var__main_p,"S") == true)) {
		__main_image3.MyBitmap = Other.GetBitmapFromString(new Bitmap(__main_image15.MyBitmap));
		((int)(MessageBox.Show("Sheep escaped and its safe now!!!","Win!",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1))).ToString(cul);
		var__main_s = ((( var__main_s == ""  ? 0 : double.Parse(var__main_s, cul))+1)).ToString(cul);
		__main_label1.Text = "= " + var__main_s;
	}
		// Filling every cell with "x" stops __main_play from accepting further moves until Restart
		// rebuilds the board.
		var__main_matrix = new String[,] {{ "x", "x", "x", },{ "x", "x", "x", },{ "x", "x", "x", }};
	}
    // Returns the winner ("W" or "S") or "-". Because var__main_vic persists, the value stays a
    // win until the Restart menu resets it.
    return _var_result = var__main_vic;
	}
	catch (System.Exception ex) {
	// On an exception the caller receives "", which __main_play does not treat as "-", so the turn
	// does not change.
	ShowError(ex,"__main_isvictory");
	return "";
	}
	}
	private string __main_image10_click(){
	try {
		__main_play("2","2");
    return "";
	}
	catch (System.Exception ex) {
	ShowError(ex,"__main_image10_click");
	return "";
	}
	}
	/// <summary>
	/// Registers all 18 subs in htSubs and builds every control with its position, size, picture
	/// and events. Each control is added both to its form and to htControls under its own name.
	/// Hashtable.Add throws on a repeated key, so every name must be unique.
	/// </summary>
	void initialize()
	{
	htSubs.Add("__main_image10_click",new del0(__main_image10_click));
	htSubs.Add("__main_isvictory",new del0(__main_isvictory));
	htSubs.Add("__main_play",new del2(__main_play));
	htSubs.Add("__main_image9_click",new del0(__main_image9_click));
	htSubs.Add("__main_image14_click",new del0(__main_image14_click));
	htSubs.Add("__main_menu2_click",new del0(__main_menu2_click));
	htSubs.Add("__main_menu3_click",new del0(__main_menu3_click));
	htSubs.Add("__main_app_start",new del0(__main_app_start));
	htSubs.Add("__main_image13_click",new del0(__main_image13_click));
	htSubs.Add("__main_menu1_click",new del0(__main_menu1_click));
	htSubs.Add("__main_changepic",new del2(__main_changepic));
	htSubs.Add("__main_image6_click",new del0(__main_image6_click));
	htSubs.Add("__main_image11_click",new del0(__main_image11_click));
	htSubs.Add("__main_image8_click",new del0(__main_image8_click));
	htSubs.Add("__main_image7_click",new del0(__main_image7_click));
	htSubs.Add("__main_image12_click",new del0(__main_image12_click));
	htSubs.Add("__main_image4_click",new del0(__main_image4_click));
	htSubs.Add("__main_image18_click",new del0(__main_image18_click));
	__main_form1 = new EnhancedControls.CEnhancedForm(this);
	__main_form1.name="__main_form1";
	__main_form1.Text="sheep VS wolf";

	__main_form1.BackColor=Color.FromArgb(-1);
	// Paints the form's drawing surface in its back colour across its full current size.
	__main_form1.graphics.FillRectangle( new SolidBrush( __main_form1.BackColor ), 0, 0, __main_form1.Width, __main_form1.Height ); 
	__main_form1.AddEvents();
	htControls.Add("__main_form1",__main_form1);

	// image20 and image19 are hidden turn markers for the sheep and the wolf. They sit at the same
	// places as image5 and image4 and are made visible in turn by __main_app_start and
	// __main_play.
	__main_image20 = new EnhancedControls.CEnhancedImage(this);
	__main_image20.name="__main_image20";
	__main_image20.Left=  345;
	__main_image20.Top=  465;
	__main_image20.Width=  53;
	__main_image20.Height=  53;

	__main_image20.BackColor=Color.FromArgb(-657956);
	__main_image20.Enabled=  true;

	__main_image20.Visible=  false;
	__main_image20.MyImageMode = "cCenterImage";

	__main_image20.MyBitmap = Other.GetBitmapFromResource("b4p.p_sheepB.jpg");
	__main_image20.AddEvents();
	__main_form1.Controls.Add(__main_image20);
	htControls.Add("__main_image20",__main_image20);

	__main_image19 = new EnhancedControls.CEnhancedImage(this);
	__main_image19.name="__main_image19";
	__main_image19.Left=  215;
	__main_image19.Top=  465;
	__main_image19.Width=  53;
	__main_image19.Height=  53;

	__main_image19.BackColor=Color.FromArgb(-657956);
	__main_image19.Enabled=  true;

	__main_image19.Visible=  false;
	__main_image19.MyImageMode = "cCenterImage";

	__main_image19.MyBitmap = Other.GetBitmapFromResource("b4p.p_wolfB.jpg");
	__main_image19.AddEvents();
	__main_form1.Controls.Add(__main_image19);
	htControls.Add("__main_image19",__main_image19);

	// label2 sits beside the wolf pictures and shows the wolf count; label1 sits beside the sheep
	// pictures and shows the sheep count. Both start at "= 0" to match the "0" set in _globals.
	__main_label2 = new EnhancedControls.CEnhancedLabel(this);
	__main_label2.name="__main_label2";
	__main_label2.Left=  270;
	__main_label2.Top=  475;
	__main_label2.Width=  75;
	__main_label2.Height=  25;
	__main_label2.Text="= 0";

	__main_label2.BackColor=Color.FromArgb(-1);
	__main_label2.ForeColor=Color.FromArgb(-16777216);
	__main_label2.Enabled=  true;

	__main_label2.Visible=  true;
	__main_label2.Font = new Font(__main_label2.Font.Name,(float) 9, __main_label2.Font.Style);

	__main_form1.Controls.Add(__main_label2);
	htControls.Add("__main_label2",__main_label2);

	__main_label1 = new EnhancedControls.CEnhancedLabel(this);
	__main_label1.name="__main_label1";
	__main_label1.Left=  400;
	__main_label1.Top=  475;
	__main_label1.Width=  75;
	__main_label1.Height=  25;
	__main_label1.Text="= 0";

	__main_label1.BackColor=Color.FromArgb(-1);
	__main_label1.ForeColor=Color.FromArgb(-16777216);
	__main_label1.Enabled=  true;

	__main_label1.Visible=  true;
	__main_label1.Font = new Font(__main_label1.Font.Name,(float) 9, __main_label1.Font.Style);

	__main_form1.Controls.Add(__main_label1);
	htControls.Add("__main_label1",__main_label1);

	__main_image5 = new EnhancedControls.CEnhancedImage(this);
	__main_image5.name="__main_image5";
	__main_image5.Left=  345;
	__main_image5.Top=  465;
	__main_image5.Width=  53;
	__main_image5.Height=  53;

	__main_image5.BackColor=Color.FromArgb(-657956);
	__main_image5.Enabled=  true;

	__main_image5.Visible=  true;
	__main_image5.MyImageMode = "cCenterImage";

	__main_image5.MyBitmap = Other.GetBitmapFromResource("b4p.p_sheepS1.jpg");
	__main_image5.AddEvents();
	__main_form1.Controls.Add(__main_image5);
	htControls.Add("__main_image5",__main_image5);

	__main_image4 = new EnhancedControls.CEnhancedImage(this);
	__main_image4.name="__main_image4";
	__main_image4.Left=  215;
	__main_image4.Top=  465;
	__main_image4.Width=  53;
	__main_image4.Height=  53;

	__main_image4.BackColor=Color.FromArgb(-657956);
	__main_image4.Enabled=  true;

	__main_image4.Visible=  true;
	__main_image4.MyImageMode = "cCenterImage";

	__main_image4.MyBitmap = Other.GetBitmapFromResource("b4p.p_wolfS1.jpg");
	__main_image4.AddEvents();
	__main_form1.Controls.Add(__main_image4);
	htControls.Add("__main_image4",__main_image4);

	// Hidden pictures image17 (blank), image16 (wolf) and image15 (sheep) serve only as bitmap
	// sources that the game copies into the visible cells and into image3.
	__main_image17 = new EnhancedControls.CEnhancedImage(this);
	__main_image17.name="__main_image17";
	__main_image17.Left=  165;
	__main_image17.Top=  410;
	__main_image17.Width=  107;
	__main_image17.Height=  117;

	__main_image17.BackColor=Color.FromArgb(-657956);
	__main_image17.Enabled=  true;

	__main_image17.Visible=  false;
	__main_image17.MyImageMode = "cCenterImage";

	__main_image17.MyBitmap = Other.GetBitmapFromResource("b4p.p_empty.jpg");
	__main_image17.AddEvents();
	__main_form1.Controls.Add(__main_image17);
	htControls.Add("__main_image17",__main_image17);

	__main_image16 = new EnhancedControls.CEnhancedImage(this);
	__main_image16.name="__main_image16";
	__main_image16.Left=  390;
	__main_image16.Top=  290;
	__main_image16.Width=  107;
	__main_image16.Height=  117;

	__main_image16.BackColor=Color.FromArgb(-657956);
	__main_image16.Enabled=  true;

	__main_image16.Visible=  false;
	__main_image16.MyImageMode = "cCenterImage";

	__main_image16.MyBitmap = Other.GetBitmapFromResource("b4p.p_wolf.jpg");
	__main_image16.AddEvents();
	__main_form1.Controls.Add(__main_image16);
	htControls.Add("__main_image16",__main_image16);

	__main_image15 = new EnhancedControls.CEnhancedImage(this);
	__main_image15.name="__main_image15";
	__main_image15.Left=  355;
	__main_image15.Top=  305;
	__main_image15.Width=  107;
	__main_image15.Height=  117;

	__main_image15.BackColor=Color.FromArgb(-657956);
	__main_image15.Enabled=  true;

	__main_image15.Visible=  false;
	__main_image15.MyImageMode = "cCenterImage";

	__main_image15.MyBitmap = Other.GetBitmapFromResource("b4p.p_sheep.jpg");
	__main_image15.AddEvents();
	__main_form1.Controls.Add(__main_image15);
	htControls.Add("__main_image15",__main_image15);

	// Nine cell pictures of 107×117 are set out on three columns (Left 50, 185, 325) and three
	// rows (Top 20, 165, 310). They start without a bitmap until __main_app_start fills them.
	__main_image14 = new EnhancedControls.CEnhancedImage(this);
	__main_image14.name="__main_image14";
	__main_image14.Left=  325;
	__main_image14.Top=  310;
	__main_image14.Width=  107;
	__main_image14.Height=  117;

	__main_image14.BackColor=Color.FromArgb(-657956);
	__main_image14.Enabled=  true;

	__main_image14.Visible=  true;
	__main_image14.MyImageMode = "cCenterImage";

	__main_image14.AddEvents();
	__main_form1.Controls.Add(__main_image14);
	htControls.Add("__main_image14",__main_image14);

	__main_image13 = new EnhancedControls.CEnhancedImage(this);
	__main_image13.name="__main_image13";
	__main_image13.Left=  185;
	__main_image13.Top=  310;
	__main_image13.Width=  107;
	__main_image13.Height=  117;

	__main_image13.BackColor=Color.FromArgb(-657956);
	__main_image13.Enabled=  true;

	__main_image13.Visible=  true;
	__main_image13.MyImageMode = "cCenterImage";

	__main_image13.AddEvents();
	__main_form1.Controls.Add(__main_image13);
	htControls.Add("__main_image13",__main_image13);

	__main_image12 = new EnhancedControls.CEnhancedImage(this);
	__main_image12.name="__main_image12";
	__main_image12.Left=  50;
	__main_image12.Top=  310;
	__main_image12.Width=  107;
	__main_image12.Height=  117;

	__main_image12.BackColor=Color.FromArgb(-657956);
	__main_image12.Enabled=  true;

	__main_image12.Visible=  true;
	__main_image12.MyImageMode = "cCenterImage";

	__main_image12.AddEvents();
	__main_form1.Controls.Add(__main_image12);
	htControls.Add("__main_image12",__main_image12);

	__main_image11 = new EnhancedControls.CEnhancedImage(this);
	__main_image11.name="__main_image11";
	__main_image11.Left=  325;
	__main_image11.Top=  165;
	__main_image11.Width=  107;
	__main_image11.Height=  117;

	__main_image11.BackColor=Color.FromArgb(-657956);
	__main_image11.Enabled=  true;

	__main_image11.Visible=  true;
	__main_image11.MyImageMode = "cCenterImage";

	__main_image11.AddEvents();
	__main_form1.Controls.Add(__main_image11);
	htControls.Add("__main_image11",__main_image11);

	__main_image10 = new EnhancedControls.CEnhancedImage(this);
	__main_image10.name="__main_image10";
	__main_image10.Left=  185;
	__main_image10.Top=  165;
	__main_image10.Width=  107;
	__main_image10.Height=  117;

	__main_image10.BackColor=Color.FromArgb(-657956);
	__main_image10.Enabled=  true;

	__main_image10.Visible=  true;
	__main_image10.MyImageMode = "cCenterImage";

	__main_image10.AddEvents();
	__main_form1.Controls.Add(__main_image10);
	htControls.Add("__main_image10",__main_image10);

	__main_image9 = new EnhancedControls.CEnhancedImage(this);
	__main_image9.name="__main_image9";
	__main_image9.Left=  50;
	__main_image9.Top=  165;
	__main_image9.Width=  107;
	__main_image9.Height=  117;

	__main_image9.BackColor=Color.FromArgb(-657956);
	__main_image9.Enabled=  true;

	__main_image9.Visible=  true;
	__main_image9.MyImageMode = "cCenterImage";

	__main_image9.AddEvents();
	__main_form1.Controls.Add(__main_image9);
	htControls.Add("__main_image9",__main_image9);

	__main_image8 = new EnhancedControls.CEnhancedImage(this);
	__main_image8.name="__main_image8";
	__main_image8.Left=  325;
	__main_image8.Top=  20;
	__main_image8.Width=  107;
	__main_image8.Height=  117;

	__main_image8.BackColor=Color.FromArgb(-657956);
	__main_image8.Enabled=  true;

	__main_image8.Visible=  true;
	__main_image8.MyImageMode = "cCenterImage";

	__main_image8.AddEvents();
	__main_form1.Controls.Add(__main_image8);
	htControls.Add("__main_image8",__main_image8);

	__main_image7 = new EnhancedControls.CEnhancedImage(this);
	__main_image7.name="__main_image7";
	__main_image7.Left=  185;
	__main_image7.Top=  20;
	__main_image7.Width=  107;
	__main_image7.Height=  117;

	__main_image7.BackColor=Color.FromArgb(-657956);
	__main_image7.Enabled=  true;

	__main_image7.Visible=  true;
	__main_image7.MyImageMode = "cCenterImage";

	__main_image7.AddEvents();
	__main_form1.Controls.Add(__main_image7);
	htControls.Add("__main_image7",__main_image7);

	__main_image6 = new EnhancedControls.CEnhancedImage(this);
	__main_image6.name="__main_image6";
	__main_image6.Left=  50;
	__main_image6.Top=  20;
	__main_image6.Width=  107;
	__main_image6.Height=  117;

	__main_image6.BackColor=Color.FromArgb(-657956);
	__main_image6.Enabled=  true;

	__main_image6.Visible=  true;
	__main_image6.MyImageMode = "cCenterImage";

	__main_image6.AddEvents();
	__main_form1.Controls.Add(__main_image6);
	htControls.Add("__main_image6",__main_image6);

	// Hidden holder for the current side's picture. __main_changepic copies from it, so it must be
	// set before any cell is clicked.
	__main_image3 = new EnhancedControls.CEnhancedImage(this);
	__main_image3.name="__main_image3";
	__main_image3.Left=  5;
	__main_image3.Top=  420;
	__main_image3.Width=  107;
	__main_image3.Height=  117;

	__main_image3.BackColor=Color.FromArgb(-657956);
	__main_image3.Enabled=  true;

	__main_image3.Visible=  false;
	__main_image3.MyImageMode = "cCenterImage";
	__main_image3.AddEvents();
	__main_form1.Controls.Add(__main_image3);
	htControls.Add("__main_image3",__main_image3);

	// The 395×395 board picture is added after the cell pictures.
	__main_image1 = new EnhancedControls.CEnhancedImage(this);
	__main_image1.name="__main_image1";
	__main_image1.Left=  45;
	__main_image1.Top=  25;
	__main_image1.Width=  395;
	__main_image1.Height=  395;

	__main_image1.BackColor=Color.FromArgb(-657956);
	__main_image1.Enabled=  true;

	__main_image1.Visible=  true;
	__main_image1.MyImageMode = "cCenterImage";

	__main_image1.MyBitmap = Other.GetBitmapFromResource("b4p.grid.jpg");
	__main_image1.AddEvents();
	__main_form1.Controls.Add(__main_image1);
	htControls.Add("__main_image1",__main_image1);

	// Restart and Exit menus are attached to the game form by name, which is why form1 must
	// already be in htControls at this point.
	__main_menu1 = new EnhancedControls.CEnhancedMenu(this);
	__main_menu1.name="__main_menu1";
	__main_menu1.Text="Restart";

	__main_menu1.Enabled=  true;

	__main_menu1.Checked=  false;
	__main_menu1.AddToObject("__main_form1");
		__main_menu1.AddEvents();
	htControls.Add("__main_menu1",__main_menu1);

	__main_menu2 = new EnhancedControls.CEnhancedMenu(this);
	__main_menu2.name="__main_menu2";
	__main_menu2.Text="Exit";

	__main_menu2.Enabled=  true;

	__main_menu2.Checked=  false;
	__main_menu2.AddToObject("__main_form1");
		__main_menu2.AddEvents();
	htControls.Add("__main_menu2",__main_menu2);

	// Second form holding a single full-size picture and the About menu. Clicking the picture
	// closes this form.
	__main_form2 = new EnhancedControls.CEnhancedForm(this);
	__main_form2.name="__main_form2";
	__main_form2.Text="Version 1.01";

	__main_form2.BackColor=Color.FromArgb(-1);
	__main_form2.graphics.FillRectangle( new SolidBrush( __main_form2.BackColor ), 0, 0, __main_form2.Width, __main_form2.Height ); 
	__main_form2.AddEvents();
	htControls.Add("__main_form2",__main_form2);

	// Fills the whole 480×640 area of form2; its click sub closes the form.
	__main_image18 = new EnhancedControls.CEnhancedImage(this);
	__main_image18.name="__main_image18";
	__main_image18.Left=  0;
	__main_image18.Top=  0;
	__main_image18.Width=  480;
	__main_image18.Height=  640;

	__main_image18.BackColor=Color.FromArgb(-657956);
	__main_image18.Enabled=  true;

	__main_image18.Visible=  true;
	__main_image18.MyImageMode = "cCenterImage";

	__main_image18.MyBitmap = Other.GetBitmapFromResource("b4p.splash.jpg");
	__main_image18.AddEvents();
	__main_form2.Controls.Add(__main_image18);
	htControls.Add("__main_image18",__main_image18);

	// The About menu is attached to form2 by name, so form2 must be registered first.
	__main_menu3 = new EnhancedControls.CEnhancedMenu(this);
	__main_menu3.name="__main_menu3";
	__main_menu3.Text="About";

	__main_menu3.Enabled=  true;

	__main_menu3.Checked=  false;
	__main_menu3.AddToObject("__main_form2");
		__main_menu3.AddEvents();
	htControls.Add("__main_menu3",__main_menu3);
	}
	}
}
