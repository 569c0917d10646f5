// Stand-in for the engine's UI layout components: the settings they hold (no layout is computed).
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>
	/// Holders of layout values only: padding starts at zero, grid cells at 100 by 100, and
	/// preferred width at -1.
	/// </summary>
	public class RectOffset
	{
		public int left, right, top, bottom;
		public int horizontal => left + right;
	}
}

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint { FixedColumnCount = 1 }
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; }
		public Constraint constraint { get; set; }
		public int constraintCount { get; set; } = 2;
	}

	public class LayoutElement : UIBehaviour
	{
		public float preferredWidth { get; set; } = -1;
	}
}
