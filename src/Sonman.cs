using UnityEngine;

//gestion des sons: boost et un clip par Sonnore.
public class Sonman : MonoBehaviour {
    public static Sonman me { get; private set; }
    public AudioSource boost;
    //un clip par valeur de Sonnore, dans l'ordre.
    public AudioClip[] sons;

    void Awake() {
        me = this;
    }

    public void play_sound(Sonnore s, Vector3 p) {
        AudioSource.PlayClipAtPoint(sons[(int)s], p);
    }
}
