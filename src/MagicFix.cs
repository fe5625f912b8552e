using UnityEngine;


[ExecuteInEditMode]
//script magicfix colle un object sur un mesh grace a la gravité. 
public class MagicFix : MonoBehaviour {

	//canBuildlayer permet du creer juste sur les couches qui ont une valeur.
	public  LayerMask canBuildLayers;
	//offset = prefab.
	public float off = 1.5f;
	//lorsque un objet est active.
	public void OnEnable()
	{
		RaycastHit hit;
		  // Snaps onto the first surface below on the allowed layers, tilts to its normal, then
		  // sinks by off along the new up. With no hit, nothing changes.
		  if (Physics.Raycast(transform.position , Vector3.down, out hit ,Mathf.Infinity, canBuildLayers.value))
			{              
				transform.position = hit.point;
				transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
				transform.position -= transform.up * off;  

			}

	}


	void Start () {
		
	}
}
