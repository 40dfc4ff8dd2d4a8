/*
 * Image effect that copies each rendered frame through the inherited material, including in edit
 * mode.
 */
using UnityEngine;
[AddComponentMenu("Image Effects/Color Adjustments/Sepia Tone")]
[ExecuteInEditMode]
public class SepiaToneEffect : ImageEffectBase
{
	// Methods
	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		Graphics.Blit(source, destination, this.material);
	}
}
