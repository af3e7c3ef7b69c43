/*
 * On a minigame failure, walks the transform hierarchy and puts the fail material for the current
 * truck type on every mesh, first remembering the body, driver and cargo materials it finds. After
 * the outro it walks again and restores those materials. Objects named in ignoreNames are skipped
 * together with their children.
 */
using UnityEngine;

public class TruckTexturesSwap : MonoBehaviour 
{
	/// <summary>
	/// Set on the first failure and never cleared here, so every later outro also runs the restore
	/// pass.
	/// </summary>
	private bool hasGameFailed	=	false;
	
	public Material failMaterial_3;
	public Material failMaterial_4;
	
	public string[] ignoreNames;
	
	private Material defaultMaterial;
	private Material defaultMaterialDriver;
	private Material cargoMaterial;
	
	private Material failMaterial;
	
	void Start () 
	{
	
	}
	
	void OnGameFail()
	{	
		hasGameFailed		=	true;
		// WHEEL_3 uses failMaterial_3; any other type uses failMaterial_4.
		failMaterial		=	LevelModel.Instance.truckType == LevelModel.TruckTypes.WHEEL_3 ? failMaterial_3 : failMaterial_4;
		LoopTransform(this.transform, true);
		
		
	}
	void OnGameMajorFail()
	{
		OnGameFail();
	}
	
	void OnOutroAnimationDone()
	{
		if(!hasGameFailed)
			return;

		LoopTransform(this.transform, false);
	}
	
	void LoopTransform(Transform obj, bool useFailMaterial)
	{
		foreach(string str in ignoreNames)
		{
			if(obj.name == str)
			{
				// Returning before the recursion leaves the whole subtree of an ignored object
				// untouched.
				return;
			}
		}
		
		
		MeshRenderer mr = obj.GetComponent<MeshRenderer>();
		
		if(mr && mr.material)
		{
			Material mtrl;
			
			if(useFailMaterial)
			{
				mtrl	=	failMaterial;

				// Only the first matching body mesh is remembered, so the restore pass puts that
				// single material on every mesh not named as driver or cargo.
				if(defaultMaterial == null && (obj.name == "truck2:body1" || obj.name == "truck2:Body"))
				{
					defaultMaterial				=		mr.material;

					Debug.Log("SET default : " + defaultMaterial);
				}
				else if(!defaultMaterialDriver && obj.name == "new_truck_driver_mesh")
				{
					defaultMaterialDriver = mr.material;

					Debug.Log("SET driver : " + defaultMaterialDriver);
				}
				else if(!cargoMaterial && obj.name == "FunnyCargo:Cargo_Box")
				{
					cargoMaterial = mr.material;

					Debug.Log("SET cargo : " + cargoMaterial);
				}
			}
			else
			{
				if(obj.name == "new_truck_driver_mesh")
				{
					mtrl = defaultMaterialDriver;
				}
				else if(obj.name == "FunnyCargo:Cargo_Box" || obj.name == "FunnyCargo:Cargo_CuteTeddy" || obj.name == "FunnyCargo_Pall:Cargo_Pall" || obj.name == "FunnyCargo:Cargo_Cake")
				{
					mtrl = cargoMaterial;
				}
				else
				{
					mtrl = defaultMaterial;
				}
			}
			// A null remembered material leaves the mesh unchanged, for example when restoring a
			// piece whose original was never captured.
			if(mtrl != null)
			{
				mr.material	=	mtrl;
			}
		}
		
		
		foreach( Transform c in obj ) 
		{
			LoopTransform(c, useFailMaterial);
		}
	}
}
