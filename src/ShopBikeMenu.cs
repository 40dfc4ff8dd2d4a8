/*
 * Garage page for motorbikes, built on ShopMenu and buying through IAPManager.instance.AllMoto.
 * Child i of MotoMeshCollection is taken to be moto i. Awake caches each child's own material and
 * shows the locked material on bikes that haveItem rejects, before base Awake runs. init starts
 * from Setups.LastMotoIndex. RenderSelected shows only the current bike, aims the camera, fills
 * the stat bars and picks the material from renderCommon's result.
 */
using UnityEngine;
using UnityEngine.UI;
 

public class ShopBikeMenu : ShopMenu {

	public UITargetWidth bar_Speed;
	public UITargetWidth bar_Acceleration;
	public UITargetWidth bar_Brake;
	public UITargetWidth bar_FuelCapacity;
	public UITargetWidth bar_FuelConsume;
	public UITargetWidth bar_Nitro;

	public Transform MotoMeshCollection;
	public Material lockedMaterial;

	Material[] materials;
	protected override void Awake ()
	{
 		purchasableItem = IAPManager.instance.AllMoto;
		materials = new Material[MotoMeshCollection.childCount];
		for (int i = 0; i < MotoMeshCollection.childCount; i++) {
			// Renderer.material returns the renderer's own instance; it is cached so it can be
			// restored after the locked material is shown.
			materials [i] = MotoMeshCollection.GetChild (i).GetComponent<Renderer> ().material;
			MotoMeshCollection.GetChild (i).GetComponent<Renderer> ().material = haveItem(i)?materials [i]:lockedMaterial ;
		}
		base.Awake ();
	}

	protected override void init ()
	{
		currentIndex = Setups.LastMotoIndex;
		base.init ();
	}

	protected override void RenderSelected ()
	{
		for (int i = 0; i < MotoMeshCollection.childCount; i++) {
			MotoMeshCollection.GetChild (i).gameObject.SetActive (i == currentIndex);
		}
		MotoProperty property = properties.motos [currentIndex];
		RandomCameraTitle.instance .lookAt =  MotoMeshCollection.GetChild (currentIndex);
		RandomCameraTitle.instance.lockAngle = false;
		float height = 2.3f;
		// The HONDA model gets a lower camera offset than the others.
		if (property.ModelName.Equals ("HONDA")) {
			height = -0.2f;
		} 
		RandomCameraTitle.instance.offsetLookup =  Vector3.up*height ;
		Debug.Log (string .Format ("speedMin:{0} speedMax:{1}",speedMin,speedMax));

		// Each bar is min-max normalised: a Velocity of 150 with a range of 100 to 200 gives 0.5.
		bar_Speed.position = ( property.Velocity-speedMin)/(speedMax-speedMin);
		bar_Acceleration.position =(property.Acceleration-accMin)/(accMax-accMin);
		bar_Brake.position = (property.Brake-brakeMin)/(brakeMax-brakeMin);
		bar_FuelCapacity.position = (property.FuelCapacity-fuelMin)/(fuelMax-fuelMin);
		bar_FuelConsume.position = (property.FuelConsume-fuelConsumeMin)/(fuelConsumeMax-fuelConsumeMin);
		bar_Nitro.position = (property.NitroCapacity-nitroMin)/(nitroMax-nitroMin);
 
		// The renderCommon result decides between the real and the locked material.
		bool IsUsed = renderCommon (property.name, properties.motos.Length, property.Cost );
		MotoMeshCollection.GetChild (currentIndex).GetComponent<Renderer> ().material =IsUsed? materials [currentIndex]:lockedMaterial  ;
	}

	public override void Use ()
	{
		Setups.LastMotoIndex = currentIndex;
		base.Use ();
	}


}
