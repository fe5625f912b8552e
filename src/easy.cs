using UnityEngine;

//easy gere la partie: le joueur, le boss, la voiture, les effets, le score et la fin.
//toutes les operations logiques passent par lui.
public class easy : MonoBehaviour {
    public static easy me { get; private set; }
    //fin de partie et victoire.
    public bool isfinish;
    public bool youwin;
    //le joueur que le boss vise.
    public GameObject iam;
    public GameObject car;
    public GameObject boss;
    public info scriptplayer;
    public info scriptboss;
    //texte d'etat.
    public string info;
    //effets des coups.
    public GameObject[] super_obj;
    //le loot a ramasser.
    public GameObject PickObj;
    public int combo;
    public int score;
    //total des degats du joueur.
    public float dmg;

    void Awake() {
        me = this;
    }

    public void Calcul_dmg(float d) {
        dmg += d;
    }

    //crée l'objet a la position et rotation du point.
    public void Create_new(GameObject o, Transform t) {
        Instantiate(o, t.position, t.rotation);
    }
}
