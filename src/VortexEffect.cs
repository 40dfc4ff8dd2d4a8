/*
 * Image effect that distorts each rendered frame with ImageEffects.RenderDistortion. Its default
 * radius of 0.4 is wider than the twirl effect's 0.3, and it also runs in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode, AddComponentMenu("Image Effects/Displacement/Vortex")]
public class VortexEffect : ImageEffectBase
{
	// Fields
	public float angle = 50f;
	public Vector2 center = new Vector2(0.5f, 0.5f);
	public Vector2 radius = new Vector2(0.4f, 0.4f);
	
	// Methods
	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		ImageEffects.RenderDistortion(this.material, source, destination, this.angle, this.center, this.radius);
	}
}
