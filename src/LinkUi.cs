using System.Collections.Generic;
using UnityEngine;
//script link all prefab selectable active one active all .
public class LinkUi : MonoBehaviour {
    //name help
    public List<string> help;
    //list all pannel.
    public List <control> masque;
    //list all pannel auto.
    public List <GameObject > all;
    public static LinkUi me { get; private set; }
    void Awake() {
        me = this;
    }
    /// <summary>
    /// Flattens every panel group into all, so mask_all and mask_this can hide everything. A panel
    /// listed in two groups appears twice.
    /// </summary>
    void Start() {
        all.Clear();
        for (int i = 0; i < masque.Count; i++) {
            all.AddRange(masque[i].list);
        }

    }

    public void mask_all()
    {
        for (int i = 0; i < all.Count; i++)
        {
            all[i].SetActive(false);
        }
    }
    //mask que un.
    public void mask_this(int t) {
        for (int i = 0; i < all.Count; i++) {
            all[i].SetActive(false);
        }
        for (int i = 0; i < masque[t].list.Count; i++) {
            masque[t].list[i].SetActive(true);
        }
    }
    void Update() {
    }


    [System.Serializable]
    public class control {
        public List <GameObject > list;
    }
}
