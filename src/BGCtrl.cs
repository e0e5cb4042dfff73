/*
 * Builds the in-game scrolling background on Awake. It picks one theme number and instantiates
 * three layers from Resources (back, cloud, front), each as a pair of tiles parented under this
 * object. Each tile is linked to its partner so BGAnimationCtrl can leapfrog them, and all six are
 * registered in the shared BGAniList of InGameUICtrl. It then sets the back particle material for
 * the theme and asks PatchManager to reload the "BG" asset, which replaces every tile's texture
 * when that asset is available.
 */
using UnityEngine;

public class BGCtrl : MonoBehaviour 
{
	public ParticleSystem BackPS;
	public ParticleSystem FrontPS;

	public Material[] MaterialList;

	void Awake()
	{
		// The list is shared through the InGameUICtrl singleton, so it is emptied first. It then
		// holds only this scene's six tiles, in the order back, cloud, front.
		InGameUICtrl.GetInstance().BGAniList.Clear();

		// The integer overload excludes the upper bound, so rnd is 1 to 4. For example, 3 selects
		// "BG/BackBG_3", texture "BG_3" and MaterialList[2].
		int rnd = Random.Range(1,5);

		GameObject BackBG_1 = (GameObject)Instantiate( Resources.Load("BG/BackBG_"+rnd ));
		GameObject BackBG_2 = (GameObject)Instantiate( Resources.Load("BG/BackBG_"+rnd ));

		InGameUICtrl.GetInstance().BGAniList.Add( BackBG_1.GetComponent<BGAnimationCtrl>() );
		InGameUICtrl.GetInstance().BGAniList.Add( BackBG_2.GetComponent<BGAnimationCtrl>() );

		BackBG_1.transform.parent = transform;
		BackBG_2.transform.parent = transform;

		BackBG_1.transform.localPosition = new Vector3(4.0f,0.0f,150.0f);
		// The two tiles sit 6.329 apart on x, and z separates the layers: back at 150, front at
		// 130, clouds at -50.
		BackBG_2.transform.localPosition = new Vector3(10.329f,0.0f,150.0f);

		BGAnimationCtrl backScr_1 = BackBG_1.GetComponent<BGAnimationCtrl>();
		BGAnimationCtrl backScr_2 = BackBG_2.GetComponent<BGAnimationCtrl>();

		// Cross-linking lets each tile reposition relative to the other when it wraps.
		backScr_1.TargetObject = BackBG_2;
		backScr_2.TargetObject = BackBG_1;

		GameObject CloudBG_1 = (GameObject)Instantiate( Resources.Load("BG/CloudBG_"+rnd ));
		GameObject CloudBG_2 = (GameObject)Instantiate( Resources.Load("BG/CloudBG_"+rnd ));

		InGameUICtrl.GetInstance().BGAniList.Add( CloudBG_1.GetComponent<BGAnimationCtrl>() );
		InGameUICtrl.GetInstance().BGAniList.Add( CloudBG_2.GetComponent<BGAnimationCtrl>() );

		CloudBG_1.transform.parent = transform;
		CloudBG_2.transform.parent = transform;

		CloudBG_1.transform.localPosition = new Vector3(4.0f,-0.9f,-50.0f);
		CloudBG_2.transform.localPosition = new Vector3(10.329f,-0.9f,-50.0f);

		BGAnimationCtrl cloudScr_1 = CloudBG_1.GetComponent<BGAnimationCtrl>();
		BGAnimationCtrl cloudScr_2 = CloudBG_2.GetComponent<BGAnimationCtrl>();

		cloudScr_1.TargetObject = CloudBG_2;
		cloudScr_2.TargetObject = CloudBG_1;

		GameObject FrontBG_1 = (GameObject)Instantiate( Resources.Load("BG/FrontBG_"+rnd ));
		GameObject FrontBG_2 = (GameObject)Instantiate( Resources.Load("BG/FrontBG_"+rnd ));

		InGameUICtrl.GetInstance().BGAniList.Add( FrontBG_1.GetComponent<BGAnimationCtrl>() );
		InGameUICtrl.GetInstance().BGAniList.Add( FrontBG_2.GetComponent<BGAnimationCtrl>() );

		FrontBG_1.transform.parent = transform;
		FrontBG_2.transform.parent = transform;

		FrontBG_1.transform.localPosition = new Vector3(4.0f,-0.8f,130.0f );
		FrontBG_2.transform.localPosition = new Vector3(10.329f,-0.8f,130.0f);

		BGAnimationCtrl frontScr_1 = FrontBG_1.GetComponent<BGAnimationCtrl>();
		BGAnimationCtrl frontScr_2 = FrontBG_2.GetComponent<BGAnimationCtrl>();

		frontScr_1.TargetObject = FrontBG_2;
		frontScr_2.TargetObject = FrontBG_1;

		// MaterialList needs at least four entries, one per theme.
		BackPS.renderer.material = MaterialList[rnd-1];

		// The callback ignores its string argument; it fetches the asset data again and checks it
		// for null before loading textures.
		PatchManager.GetInstance().ReloadAsset( "BG", delegate( string data ) 
		{
			if( PatchManager.GetInstance().GetAssetData("BG") != null )
			{
				BackBG_1.renderer.material.mainTexture   = PatchManager.GetInstance().GetAssetData("BG").Load("BG_"+rnd) as Texture2D;
				BackBG_2.renderer.material.mainTexture   = PatchManager.GetInstance().GetAssetData("BG").Load("BG_"+rnd) as Texture2D;
				CloudBG_1.renderer.material.mainTexture = PatchManager.GetInstance().GetAssetData("BG").Load("BG_"+rnd) as Texture2D;
				CloudBG_2.renderer.material.mainTexture = PatchManager.GetInstance().GetAssetData("BG").Load("BG_"+rnd) as Texture2D;
				FrontBG_1.renderer.material.mainTexture  = PatchManager.GetInstance().GetAssetData("BG").Load("BG_"+rnd) as Texture2D;
				FrontBG_2.renderer.material.mainTexture  = PatchManager.GetInstance().GetAssetData("BG").Load("BG_"+rnd) as Texture2D;
				PatchManager.GetInstance().GetAssetData("BG").Unload(false);
			}
		});
	}
}
