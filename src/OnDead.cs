using UnityEngine;
using UnityEngine.SceneManagement;

//script permet le reading d'un meca si il devient mort physiquement ie casuqe du a l'enlevement du mecanisme.
public class OnDead : MonoBehaviour {
    //set_dead déclenche la physique.
    public void Set_dead()
    {
        gameObject.AddComponent<Rigidbody>();
        gameObject.AddComponent<BoxCollider >();
        

    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
