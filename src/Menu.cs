using UnityEngine;

//etat du menu: igot quand le joueur est en jeu, isloading pendant un chargement.
public class Menu : MonoBehaviour {
    public static Menu me { get; private set; }
    public bool igot;
    public bool isloading;

    void Awake() {
        me = this;
    }
}
