/*
 * Garage page for bikers, built on ShopMenu and buying through IAPManager.instance.AllBiker. It
 * keeps two parallel rigs, where child i of HondaBiker and of HarleyBiker is biker i. init reads
 * the moto chosen in Setups, and RenderSelected shows the Honda rig when its ModelName is "HONDA"
 * and the Harley rig for any other model. The camera is then locked to that rig's start angle and
 * offset. The stat bars are filled the same way as on the bike page.
 */
using UnityEngine;
using UnityEngine.UI;



public class ShopBikerMenu : ShopMenu {

	public UITargetWidth bar_Aggressivity;
	public UITargetWidth bar_Reactivity;
	public UITargetWidth bar_Guide;
	public UITargetWidth bar_BikerBrake;

	public Transform HondaBiker;
	public Transform HarleyBiker;
  
	public  Material lockedMaterial;
	Material[] materials;

	MotoProperty moto;
	protected override void Awake ()
	{ 
		
		purchasableItem = IAPManager.instance.AllBiker;
 
		// The array is sized and filled from the HondaBiker children. Harley child i is given
		// Honda's material i, so it is assumed to have at least as many children.
		materials = new Material[HondaBiker.childCount];
		for (int i = 0; i < HondaBiker.childCount; i++) {
			materials [i] = HondaBiker.GetChild (i).GetComponent<Renderer> ().material;
			HondaBiker.GetChild (i).GetComponent<Renderer> ().material = haveItem(i)?materials [i]:lockedMaterial ;
			 
			HarleyBiker.GetChild (i).GetComponent<Renderer> ().material =  haveItem(i)?materials [i]:lockedMaterial ;
		
		}

		base .Awake ();
	}

	protected override void init ()
	{

		// Captured once per init; RenderSelected picks the rig from this moto.
		moto = properties.motos [Setups.LastMotoIndex];
		currentIndex = Setups .LastBikerIndex;
	
		base.init ();
	}

	protected override void RenderSelected ()
	{
		 
		for (int i = 0; i < HondaBiker.childCount; i++) {
			HondaBiker.GetChild (i).gameObject.SetActive (i == currentIndex );
			HarleyBiker.GetChild (i).gameObject.SetActive (i == currentIndex);
		}
		HondaBiker.gameObject.SetActive (moto.ModelName .Equals("HONDA"));
		HarleyBiker.gameObject.SetActive (!moto.ModelName.Equals("HONDA"));
 
		BikerProperty property = properties.biker [currentIndex];
 		bool IsUsed =  renderCommon (property.name, properties.biker.Length, property.Cost );
		if (moto.ModelName .Equals("HONDA")) {
			RandomCameraTitle.instance.lookAt =  HondaBiker.GetChild (currentIndex);
			RandomCameraTitle .instance .lockAngleStart = 180;
			RandomCameraTitle.instance.offsetLookup =  Vector3.up*5.3f  - Vector3.right*0f;
			// Only the rig being shown is refreshed; the hidden rig keeps the material it had from
			// Awake.
			HondaBiker.GetChild (currentIndex).GetComponent<Renderer> ().material =  IsUsed? materials [currentIndex]:lockedMaterial ;
		}else {
			RandomCameraTitle.instance.lookAt = HarleyBiker.GetChild (currentIndex);
			RandomCameraTitle .instance .lockAngleStart = 0;
			RandomCameraTitle.instance.offsetLookup =  Vector3.up*3.3f  - Vector3.right*3f;
			HarleyBiker.GetChild (currentIndex).GetComponent<Renderer> ().material = IsUsed? materials [currentIndex]:lockedMaterial ;
		 
		}
		 
		// Unlike the bike page, the camera angle is locked here.
		RandomCameraTitle.instance.lockAngle = true;
		
		Debug.Log (string .Format ("speedMin:{0} speedMax:{1}",speedMin,speedMax));

		// Aggressivity 7 with a range of 2 to 12 gives a bar position of 0.5.
		bar_Aggressivity.position = ( property.Aggressivity-AggresivityMin)/(AggresivityMax-AggresivityMin);
		bar_Reactivity.position =(property.Reactivity-ReactivityMin)/(ReactivityMax-ReactivityMin);
		bar_Guide.position = (property.Guide-GuideMin)/(GuideMax-GuideMin);
		bar_BikerBrake.position = (property.Brake-BikerBrakeMin)/(BikerBrakeMax-BikerBrakeMin);
 		 
	}

	public override void Use ()
	{
		// The choice is saved before the base class handles the rest of the use.
		Setups.LastBikerIndex = currentIndex;
		base.Use ();
	}

}
