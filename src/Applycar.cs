/*
 * Builds car objects by combining the car template with one body model or with every model in
 * bodys. Each model is copied under the template's "body" child and the four suspensions are moved
 * to the model's wheel positions. The model's own wheels are then reparented onto the template's
 * tires. The fields must be filled in before one or all is called, and each call overwrites the
 * four roue_ fields.
 */
using UnityEngine;

//utilise enle script vue que les models on été change.
public class Applycar : MonoBehaviour {
	public GameObject car;
	public GameObject body;
	public GameObject[] bodys;
	public GameObject roue_Bd;
	public GameObject roue_Bg;
	public GameObject roue_Ad;
	public GameObject roue_Ag;
	public Vector3 vv;
	public Vector3 vr;
	public Vector3 vs;
	public string sroue_Bd;
	public string sroue_Bg;
	public string sroue_Ad;
	public string sroue_Ag;
	public Vector3 vA;
	public Vector3 vB;
	public Vector3 vC;
	public Vector3 vD;


	/// <summary>
	/// Builds one car from body; all below builds one car per entry of bodys, each named after its
	/// model.
	/// </summary>
	public void one(){
		create (body);
	}
	public void all(){
		foreach (GameObject model in bodys) {
			create (model);
		}
	}
	/// <summary>
	/// Every path searched here must exist under the copies, or the .gameObject of a missing result
	/// throws and leaves a half-built car in the scene.
	/// </summary>
	public void create(GameObject o){
		GameObject new_car = Instantiate (car);
		GameObject new_body = Instantiate (o);

		GameObject car_body = new_car.transform.Find ("body").gameObject;
		new_car.name = o.name;
		// These fields are rewritten on each call, so after all they point to the tires of the
		// last car built.
		roue_Bd = new_car.transform.Find ("suspensionFL/wheel/rim/tire").gameObject;
		roue_Bg = new_car.transform.Find ("suspensionRR/wheel/rim/tire").gameObject;
		roue_Ad = new_car.transform.Find ("suspensionFR/wheel/rim/tire").gameObject;
		roue_Ag = new_car.transform.Find ("suspensionRL/wheel/rim/tire").gameObject;

		// vv, vr and vs are applied after parenting, so they are relative to the template's body
		// child.
		new_body.transform.parent = car_body.transform;
		new_body.transform.localPosition = vv;
		new_body.transform.localEulerAngles = vr;
		new_body.transform.localScale = vs;




		GameObject susp_fl = new_car.transform.Find ("suspensionFL").gameObject;
		GameObject susp_rr = new_car.transform.Find ("suspensionRR").gameObject;
		GameObject susp_fr = new_car.transform.Find ("suspensionFR").gameObject;
		GameObject susp_rl = new_car.transform.Find ("suspensionRL").gameObject;



		// The sroue_ fields are paths inside the model copy, not inside the template.
		GameObject rou_fl = new_body.transform.Find (sroue_Bd).gameObject;
		GameObject rou_rr = new_body.transform.Find (sroue_Bg).gameObject;
		GameObject rou_fr = new_body.transform.Find (sroue_Ad).gameObject;
		GameObject rou_rl = new_body.transform.Find (sroue_Ag).gameObject;
		Debug.Log (o.name);



		// Suspensions move while the model wheels still sit under the body, so they take the
		// wheels' original world positions.
		susp_fl.transform.position = rou_fl.transform.position;
		susp_rr.transform.position = rou_rr.transform.position;
		susp_fr.transform.position = rou_fr.transform.position;
		susp_rl.transform.position = rou_rl.transform.position;

		rou_fl.transform.parent = roue_Bd.transform;
		rou_rr.transform.parent = roue_Bg.transform;
		rou_fr.transform.parent = roue_Ad.transform;
		rou_rl.transform.parent = roue_Ag.transform;

		// Zeroing the local position puts each model wheel on its tire's origin, then vA to vD set
		// each wheel's angle separately.
		rou_fl.transform.localPosition = Vector3.zero;
		rou_rr.transform.localPosition = Vector3.zero;
		rou_fr.transform.localPosition = Vector3.zero;
		rou_rl.transform.localPosition = Vector3.zero;

		rou_fl.transform.localEulerAngles = vA;
		rou_rr.transform.localEulerAngles = vB;
		rou_fr.transform.localEulerAngles = vC;
		rou_rl.transform.localEulerAngles = vD;

	
	}


}
