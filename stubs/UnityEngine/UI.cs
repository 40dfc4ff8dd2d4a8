// Stands in for the engine's UI module (UnityEngine.UI): texts, images, toggles, scroll bars,
// layout groups and canvas renderers hold what the scripts set; nothing is laid out or drawn.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}

	public class Image : MaskableGraphic
	{
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn { get; set; }
	}

	public class Scrollbar : Selectable
	{
		public float value { get; set; }
	}

	[RequireComponent(typeof(RectTransform))]
	public class VerticalLayoutGroup : MonoBehaviour
	{
	}
}

namespace UnityEngine
{
	public sealed class CanvasRenderer : Component
	{
		float alpha = 1f;

		public void SetAlpha(float alpha)
		{
			this.alpha = alpha;
		}

		public float GetAlpha()
		{
			return alpha;
		}
	}
}
