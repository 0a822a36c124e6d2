// Replaces the Basic4ppc runtime's helpers that src/b4p.cs is linked against:
// the Other library (the pictures) and the types it names.
using System.Drawing;
using Telnorel;

public class Other
{
	public Other(b4p b4p)
	{
	}
	public Bitmap GetBitmapFromResource(string name)
	{
		// a 32 bpp copy: a JPEG's own 24 bpp bitmap is not drawn on every display
		return new Bitmap(new Bitmap(typeof(Other).Assembly.GetManifestResourceStream(name)));
	}
	public Bitmap GetBitmapFromString(Bitmap bitmap)
	{
		return bitmap;
	}
}

public interface IEnhancedControl
{
	void AddRunTimeEvent(string eventName, string subName);
}

public interface IStream
{
	void Close();
}

public class CCompareNumbers
{
}
