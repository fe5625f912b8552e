using UnityEngine;

//le controle du bot, active par MyPlayer et Pupette.
public class MecaBot : MonoBehaviour {
}
