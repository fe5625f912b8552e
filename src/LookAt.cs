using UnityEngine;

//crée Iam dans easy a inserer dans ce composee voir champs pupette.
// script pour que le boss visee le personnage.
public class LookAt : MonoBehaviour {
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (easy .me .iam != null) {
			Vector3 p = easy .me .iam .transform.position;
			// The target is flattened to this object's height, so the rotation is around the
			// vertical axis only.
			p.y = transform.position.y;
			transform.LookAt(p);
		}
	}
}
