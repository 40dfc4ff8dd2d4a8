/*
 * Image effect that distorts each rendered frame with ImageEffects.RenderDistortion. It passes the
 * inherited material, an angle, a center and a radius, and also runs in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode, AddComponentMenu("Image Effects/Displacement/Twirl")]
public class TwirlEffect : ImageEffectBase
{
	// Fields
	public float angle = 50f;
	public Vector2 center = new Vector2(0.5f, 0.5f);
	public Vector2 radius = new Vector2(0.3f, 0.3f);
	
	// Methods
	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		ImageEffects.RenderDistortion(this.material, source, destination, this.angle, this.center, this.radius);
	}
}
