using UnityEngine;

//etat de l'attaque d'un meca, mis par l'animation.
public class Basic_anim : MonoBehaviour {
    //une attaque est en cours.
    public bool atk;
    //cette attaque a deja touche.
    public bool onetime;
}
