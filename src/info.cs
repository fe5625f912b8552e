using UnityEngine;

//les donnees d'un meca: vie, energie, puissance et etat.
public class info : MonoBehaviour {
    public float life;
    public float max_life;
    public float pow_atk;
    public float Energie;
    public bool dead;
    //invulnerable apres un coup.
    public bool invu;
    //l'attaque en cours.
    public Basic_anim fast;
    public Animator meca;

    //a 0 de vie le meca est mort et la partie finie.
    public void check_if_life() {
        if (life <= 0f) {
            dead = true;
            easy.me.isfinish = true;
        }
    }
}
