using UnityEngine;

//script permet UI comme tabwindow est toujours visible sauf dans les options et le menu principal.
public class AutoHide : MonoBehaviour{
//un objet 
    public GameObject obj;
    //active booleen.
    public bool active;
    //autre booleen le bouton igot.
    public bool ifigot;
    //autre le loading.
    public bool ifloading;
    //lancer apres les boutons apparaissent.
    public float after = -1f;


    // Use this for initialization
    void Start (){
        // A value of -1 means never auto-hide. Any other value hides this object after that many
        // seconds.
        if (after != -1f){
           Invoke("hide", after);
        }
    }


    public void hide(){
            gameObject.SetActive (false);
        }

    void Update (){
        // obj is shown only while Menu.me.igot is set and no loading is in progress. With no Menu,
        // obj is left unchanged.
        if (Menu .me != null){
            if (Menu.me.igot){
                active = true;
            }else{
                active = false;
            }

            if (Menu.me.isloading)
            {
                active = false;
            }
            //setactive depending
            obj.SetActive(active); 
        }
    }
}
