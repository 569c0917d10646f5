// Stand-in for the GDBitmapFont text component, for running the scripts outside the engine: a plain
// Text, with nothing to redraw after its text changes.
using UnityEngine.UI;

public class GDBitmapFont : Text
{
	public void AfterUpdateText() { }
}
