// Stands in for ImageEffects, the third-party helper of the distortion effects (Twirl, Vortex).
using UnityEngine;

public static class ImageEffects
{
	// Sets the distortion on the material and blits source to destination through it.
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetFloat("_Angle", angle);
		material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
		Graphics.Blit(source, destination, material);
	}
}
