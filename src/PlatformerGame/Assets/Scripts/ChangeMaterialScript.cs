/*
 * Swaps the skinned mesh material between slots 0, 1 and 2 as visible and steel flags change. Slot
 * 2 wins whenever steel is set, except when Invisible is called.
 */
using UnityEngine;

public class ChangeMaterialScript : MonoBehaviour
{
	
	public SkinnedMeshRenderer myRenderer;
	public Material[] allMaterials;

	bool visible=true;
	bool steel=false;


	void Start()
	{
	
	}

	void Update()
	{
		
	}
	
	public void Invisible()
	{
		if(visible)
		{
			visible=false;
			myRenderer.material = allMaterials[1];
		}
	}
	
	public void Visible()
	{
		// While steel, this restores visibility but keeps slot 2.
		if(!visible && !steel)
		{
			visible=true;
			myRenderer.material = allMaterials[0];
		}else if(steel){
			visible=true;
			myRenderer.material = allMaterials[2];		
		}
	}
	
	public void Steel()
	{
		if(!steel)
		{
			steel=true;
			myRenderer.material = allMaterials[2];
		}
	}
	
	public void RemoveSteel()
	{
		if(steel)
		{
			steel = false;
			if(visible){
				myRenderer.material = allMaterials[0];
			}else{
				myRenderer.material = allMaterials[1];
			}
		}
	}
}
