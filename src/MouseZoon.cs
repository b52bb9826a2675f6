/*
 * Runs the pet's mouth area: it places itself and an aim point for the current pet type, lays out
 * up to three food slots from the stored food list, and reacts to food dragged into its trigger.
 * Start sets the pet type, position and aim, wires eye tracking to the aim object, then fills the
 * slots one second later. Food entering the trigger opens the mouth. OnPickUp consumes one item,
 * applies its stat effect, plays the eat sound and animation, and refills the slots after the same
 * delay. CanEatFood is set on enter and cleared on exit or pickup, and current_food_tag is shared
 * by the slot and arrow code.
 */
using UnityEngine;
using CrazyMinnow.SALSA;
using RootMotion.FinalIK;
using System.Collections;
using System.Collections.Generic;

public class MouseZoon : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so whichever instance wakes last is the one other code reaches.
	/// </summary>
	public static MouseZoon instance;

	public ProductFood[] productfoods;

	public SkinnedMeshRenderer playerRender;
	public SkinnedMeshRenderer playerRender2;
	public AudioSource audiosource;

	public Animator PlayerAnimator;
	public Animator PlayerAnimator2;
	public Transform FoodMovePos;
	/// <summary>
	/// Starts at 1.168, the same threshold OnPickUp uses to pick which of two heads eats. OnPickUp
	/// then overwrites it with the eaten item's world x.
	/// </summary>
	float FoodPos = 1.168f;


	public RandomEyes3D randomEyes3D;
	public RandomEyes3D randomEyes3D2;

	[HideInInspector]
	public AimIK AimIKSet;
	AimIK AimIKSet2;

	[HideInInspector]
	public bool CanEatFood = false;


	public PlayerAniController.PlayerType CurrentPlayerType;

	public GameObject[] panel_foodcountlist;
	public GameObject buttonfoodadd;
	public GameObject buttonleftright;

	/// <summary>
	/// Index into the stored food list of the item shown in the middle slot. It is re-wrapped
	/// whenever the list length changes.
	/// </summary>
	int current_food_tag = 0;


	public AimBoxing AimControl;
	/// <summary>
	/// Inspector value kept only for types that InitMouthZone does not override; for example, Calf
	/// and Pig keep it.
	/// </summary>
	public Vector3 AimSetPos;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	public void Start () {

		CurrentPlayerType = PlayerPrefsKey.GetPlayerType ();

		// InitMouthZone must run before the aim lines below, because it is what sets AimSetPos for
		// most pet types.
		InitMouthZone ();
		InitPlayerRender ();

		AimControl.DefaultPos = AimSetPos;
		AimControl.transform.position = AimSetPos;

		AimIKSet = PlayerAnimator.gameObject.GetComponent<AimIK> ();
		// AimIKSet2 stays null for single-animator pets. MoveBegin checks it before enabling it.
		if (PlayerAnimator2 != null) {
			AimIKSet2 = PlayerAnimator2.gameObject.GetComponent<AimIK> ();
		}

		if (randomEyes3D != null) {
			randomEyes3D.SetLookTarget (AimControl.gameObject);
		}
		if (randomEyes3D2 != null) {
			randomEyes3D2.SetLookTarget (AimControl.gameObject);
		}

		StartCoroutine (WaitToProductFood ());
	}

	/// <summary>
	/// Runs only when no renderer was assigned in the inspector. It climbs two parents to reach
	/// CameraKitchenRoom/Player, then picks a child renderer by index per pet type. The indices
	/// depend on the hierarchy order under that object. Types not listed take the first child
	/// renderer found.
	/// </summary>
	void InitPlayerRender(){

		if (playerRender == null) {
			Transform PlayerObj = transform.parent.parent.Find ("CameraKitchenRoom/Player");
			if (PlayerObj != null) {
				if (CurrentPlayerType == PlayerAniController.PlayerType.Puppy) {
					playerRender = PlayerObj.GetComponentsInChildren<SkinnedMeshRenderer> () [1];
				} else if (CurrentPlayerType == PlayerAniController.PlayerType.HuskyDog) {
					playerRender = PlayerObj.GetComponentsInChildren<SkinnedMeshRenderer> () [1];
					playerRender2 = PlayerObj.GetComponentsInChildren<SkinnedMeshRenderer> () [3];
				} else if (CurrentPlayerType == PlayerAniController.PlayerType.PuppyAndChick) {
					playerRender = PlayerObj.GetComponentsInChildren<SkinnedMeshRenderer> () [1];
					playerRender2 = PlayerObj.GetComponentsInChildren<SkinnedMeshRenderer> () [2];
				} else if (CurrentPlayerType == PlayerAniController.PlayerType.Basset) {
					playerRender = PlayerObj.GetComponentsInChildren<SkinnedMeshRenderer> () [0];
				} else {
					playerRender = PlayerObj.GetComponentInChildren<SkinnedMeshRenderer> ();
				}
			}
		}
	}

	/// <summary>
	/// Per pet type, it sets the zone's world Y, optionally the trigger box size, and the aim
	/// point. Monkey and Mouse keep their Y, Calf changes nothing, and Pig shifts FoodMovePos
	/// instead of the aim. Types absent from the switch keep every inspector value.
	/// </summary>
	void InitMouthZone(){
		switch (CurrentPlayerType) {
		case PlayerAniController.PlayerType.Cat:
			transform.position = new Vector3 (transform.position.x, -1.339f, transform.position.z);
			BoxCollider boxcat = GetComponent<BoxCollider> ();
			boxcat.size = new Vector3 (boxcat.size.x, 0.4f, boxcat.size.z);
			AimSetPos = new Vector3 (1.124f, -0.98f, 63f);
			break;
		case PlayerAniController.PlayerType.Bird:
			transform.position = new Vector3 (transform.position.x, -1.23f, transform.position.z);
			AimSetPos = new Vector3 (1.124f, -0.9f, 63f);
			break;
		case PlayerAniController.PlayerType.Sheep:
			transform.position = new Vector3 (transform.position.x, -1.389f, transform.position.z);
			AimSetPos = new Vector3 (1.124f, -0.85f, 63f);
			break;
		case PlayerAniController.PlayerType.Unicorn:
			transform.position = new Vector3 (transform.position.x, -1.366f, transform.position.z);
			AimSetPos = new Vector3 (1.06f, -1.25f, 63f);
			break;
		case PlayerAniController.PlayerType.Puppy:
			transform.position = new Vector3 (transform.position.x, -1.3f, transform.position.z);
			AimSetPos = new Vector3 (1.132f, -1f, 63f);
			break;
		case PlayerAniController.PlayerType.Dog:
			transform.position = new Vector3 (transform.position.x, -1.3f, transform.position.z);
			AimSetPos = new Vector3 (1.132f, -0.92f, 63f);
			break;
		case PlayerAniController.PlayerType.Tiger:
			transform.position = new Vector3 (transform.position.x, -1.28f, transform.position.z);
			AimSetPos = new Vector3 (1.132f, -0.727f, 63f);
			break;
		case PlayerAniController.PlayerType.Monkey:
			AimSetPos = new Vector3 (1.124f, -0.57f, 63f);
			break;
		case PlayerAniController.PlayerType.Mouse:
			AimSetPos = new Vector3 (1.124f, -1.45f, 63f);
			break;
		case PlayerAniController.PlayerType.Snake:
			transform.position = new Vector3 (transform.position.x, -1.15f, transform.position.z);
			AimSetPos = new Vector3 (1.1f, -0.925f, 63f);
			break;
		case PlayerAniController.PlayerType.Parrot:
			transform.position = new Vector3 (transform.position.x, -1.3f, transform.position.z);
			AimSetPos = new Vector3 (1.2f, -1.15f, 63f);
			break;
		case PlayerAniController.PlayerType.Calf:
			break;
		case PlayerAniController.PlayerType.Basset:
			transform.position = new Vector3 (transform.position.x, -1.357f, transform.position.z);
			AimSetPos = new Vector3 (1.1f, -0.9f, 63f);
			break;
		case PlayerAniController.PlayerType.Pig:
			transform.position = new Vector3 (transform.position.x, -1.209f, transform.position.z);
			FoodMovePos.localPosition = new Vector3 (0f, -0.135f, 0f);
			break;
		case PlayerAniController.PlayerType.HuskyDog:
			transform.position = new Vector3 (transform.position.x, -1.436f, transform.position.z);
			BoxCollider boxhd = GetComponent<BoxCollider> ();
			boxhd.size = new Vector3 (1.6f, 0.35f, boxhd.size.z);
			AimSetPos = new Vector3 (1.124f, -1.17f, 63f);
			break;
		case PlayerAniController.PlayerType.PuppyAndChick:
			transform.position = new Vector3 (transform.position.x, -1.427f, transform.position.z);
			BoxCollider boxpc = GetComponent<BoxCollider> ();

			boxpc.size = new Vector3 (1.6f, 0.4f, boxpc.size.z);
			AimSetPos =  new Vector3 (1.124f, -1.28f, 63f);

			break;
		}
	}

	/// <summary>
	/// Clears CanEatFood first, so the OnTriggerExit that follows sends no CloseNull trigger.
	/// </summary>
	public void OnPickUp(GameObject _obj) {

		CanEatFood = false;

		FoodPos = _obj.transform.position.x;

		// Passes -1 with the item's name to the stored food list, then refills the slots after a
		// delay.
		PlayerPrefsKey.AddCurrentFood (_obj.name, -1, _obj.GetComponent<ClickFoodTrigger> ().EatFoodValue);

		// Unity defers Destroy to the end of the frame, so the name and ClickFoodTrigger reads
		// further down still work.
		GameObject.Destroy (_obj);

		StartCoroutine (WaitToProductFood());

		// Only one branch applies, chosen by substring of the object name. Any item that matches
		// no syrup name adds its own EatFoodValue to hunger.
		if (_obj.name.Contains ("SyrupRecoverAll")) {
			if (PlayerStateManager.instance) {
				PlayerStateManager.instance.ChangeValueHunger (100, true);
				PlayerStateManager.instance.ChangeValueClean (100, true);
				PlayerStateManager.instance.ChangeValueHappy (100, true);
				PlayerStateManager.instance.ChangeValueIntelligence (100, true);
				PlayerStateManager.instance.ChangeValueSleep (100, true);
			}
		} else if (_obj.name.Contains ("SyrupEnergy")) {
			if (PlayerStateManager.instance) {
				PlayerStateManager.instance.ChangeValueSleep (100, true);
			}
		} else if (_obj.name.Contains ("SyrupHungry")) {
			if (PlayerStateManager.instance) {
				PlayerStateManager.instance.ChangeValueHunger (-100, true);
			}
		} else {
			if (PlayerStateManager.instance) {
				PlayerStateManager.instance.ChangeValueHunger(_obj.GetComponent<ClickFoodTrigger>().EatFoodValue, true);
			}
		}

		PlayerSoundControl soundcontrol =PlayerAnimator.gameObject.GetComponent<PlayerSoundControl> ();
		if (soundcontrol != null) {
			PlayEatAudio (soundcontrol.EatAudio);
		}

		// Two-headed pets choose which head eats by where the food was. With x at 1.168 or more,
		// the first animator eats and the second closes empty; otherwise the roles swap.
		if (CurrentPlayerType == PlayerAniController.PlayerType.PuppyAndChick || CurrentPlayerType == PlayerAniController.PlayerType.HuskyDog) {
			if (FoodPos >= 1.168f) {
				PlayerAnimator2.SetTrigger ("CloseNull");
				PlayerAnimator.SetTrigger ("CloseEat");
			} else {
				PlayerAnimator.SetTrigger ("CloseNull");
				PlayerAnimator2.SetTrigger ("CloseEat");
			}
		} else {
			PlayerAnimator.SetTrigger ("CloseEat");
		}

		// Cat and Unicorn skip the hunger animation value and MoveEnd here, so the aim stays
		// released until something else calls MoveEnd.
		if (CurrentPlayerType == PlayerAniController.PlayerType.Cat || CurrentPlayerType == PlayerAniController.PlayerType.Unicorn) {
			
		} else {
			PlayerAnimator.SetFloat ("HungryValue", PlayerPrefsKey.GetStateHungerData ());
			MoveEnd ();
		}
	}

	/// <summary>
	/// Replacing the clip and calling Play restarts the sound, so a second bite cuts the previous
	/// eat sound off.
	/// </summary>
	void PlayEatAudio(AudioClip clip) {
		audiosource.clip = clip;
		audiosource.Play ();
	}


	#region 食物

	IEnumerator WaitToProductFood(){
		yield return new WaitForSeconds (1);

		ChangeFood (3);
	}

	/// <summary>
	/// Each stored entry is split on '+': part 0 is the item name, part 1 is the text shown in the
	/// count label, and part 2 is parsed as a float for ProductFoodNow. _move_tag is 3 after a
	/// wait, 1 for left and 2 for right, and is forwarded unchanged.
	/// </summary>
	void ChangeFood(int _move_tag){
		
		List<string> _foodlist = PlayerPrefsKey.GetCurrentFood ();


		// With more than three items the slots act as a carousel: slot 1 shows the current item,
		// and slots 0 and 2 show its wrapped neighbours. For example, with five items and current
		// 0, the slots show items 4, 0 and 1.
		if (_foodlist.Count > 3) {

			// Re-wraps the index in case the list shrank since it was last set. For example, an
			// index of 4 with only four entries left becomes 0.
			if (current_food_tag < 0) {
				current_food_tag = _foodlist.Count - 1;
			}
			if (current_food_tag > _foodlist.Count - 1) {
				current_food_tag = 0;
			}

			ProductNextFood (_foodlist, 1, current_food_tag,_move_tag);

			int prev_food_tag = current_food_tag - 1;
			if (prev_food_tag < 0) {
				prev_food_tag = _foodlist.Count - 1;
			}
			ProductNextFood (_foodlist, 0, prev_food_tag, _move_tag);

			int next_food_tag = current_food_tag + 1;
			if (next_food_tag > _foodlist.Count - 1) {
				next_food_tag = 0;
			}
			ProductNextFood (_foodlist, 2, next_food_tag, _move_tag);
		} else {
			
			// Three or fewer items map one-to-one onto slots. Unused slots lose any leftover food
			// object and hide their count panel.
			for (int i = 0; i < productfoods.Length; i++) {
				if (i < _foodlist.Count) {
					ProductNextFood (_foodlist, i, i,_move_tag);
				} else {
					if (productfoods [i].GetComponentInChildren <ClickFoodTrigger> ()) {
						Destroy (productfoods [i].GetComponentInChildren<ClickFoodTrigger> ().gameObject);
					}
					panel_foodcountlist [i].SetActive (false);
				}
			}
		}

		// The add button shows only when no food is left. The arrows show only when there are more
		// items than slots.
		if (_foodlist.Count <= 0) {
			buttonfoodadd.SetActive (true);
		} else {
			buttonfoodadd.SetActive (false);
		}

		if (_foodlist.Count <= 3) {
			buttonleftright.SetActive (false);
		} else {
			buttonleftright.SetActive (true);
		}

	}

	/// <summary>
	/// Removes the food already in the slot before spawning the new one, so each slot holds at most
	/// one ClickFoodTrigger item.
	/// </summary>
	void ProductNextFood(List<string> _foodlist, int _point_tag, int _food_tag, int _move_tag){
		if (productfoods [_point_tag].GetComponentInChildren <ClickFoodTrigger> ()) {
			Destroy (productfoods [_point_tag].GetComponentInChildren<ClickFoodTrigger> ().gameObject);
		}
		productfoods [_point_tag].ProductFoodNow (_foodlist [_food_tag].Split ('+') [0], float.Parse (_foodlist [_food_tag].Split ('+') [2]), _move_tag);


		panel_foodcountlist [_point_tag].SetActive (true);
		panel_foodcountlist [_point_tag].transform.Find ("CurrentCount").GetComponent<UILabel> ().text = _foodlist [_food_tag].Split ('+') [1];
	}

	/// <summary>
	/// Steps back with wrap-around, for example from 0 to the last index, before redrawing all
	/// three slots.
	/// </summary>
	public void ButtonLeft(){
		List<string> _foodlist = PlayerPrefsKey.GetCurrentFood ();

		current_food_tag--;
		if (current_food_tag < 0) {
			current_food_tag = _foodlist.Count - 1;
		}

		ChangeFood (1);
	}

	public void ButtonRight(){
		List<string> _foodlist = PlayerPrefsKey.GetCurrentFood ();

		current_food_tag++;
		if (current_food_tag > _foodlist.Count - 1) {
			current_food_tag = 0;
		}

		ChangeFood (2);
	}
	#endregion


	#region 动作
	/// <summary>
	/// Hands the aim controller the dragged item's transform, turns on both AimIK components when
	/// present, and widens eye range to 100 so the eyes follow it.
	/// </summary>
	public void MoveBegin(Transform trans){
		AimControl.IsBack = false;
		AimControl.enabled = true;

		AimControl.TargetPos = trans;


		if (AimIKSet != null) {
			AimIKSet.enabled = true;
		}
		if (AimIKSet2 != null) {
			AimIKSet2.enabled = true;
		}


		if (randomEyes3D != null) {
			randomEyes3D.trackBehind = true;
			randomEyes3D.SetTargetAffinity (true);
			randomEyes3D.rangeOfMotion = 100;
		}
		if (randomEyes3D2 != null) {
			randomEyes3D2.trackBehind = true;
			randomEyes3D2.SetTargetAffinity (true);
			randomEyes3D2.rangeOfMotion = 100;
		}
	}

	/// <summary>
	/// Sets IsBack but leaves the aim controller and AimIK enabled. Eyes return to range 50, and
	/// the body's local yaw resets to the pet's rest angle: -30 for Parrot, 45 for Unicorn,
	/// otherwise 0.
	/// </summary>
	public void MoveEnd(){
		AimControl.IsBack = true;

		if (randomEyes3D != null) {
			randomEyes3D.SetTargetAffinity (false);
			randomEyes3D.trackBehind = false;
			randomEyes3D.rangeOfMotion = 50;
		}
		if (randomEyes3D2 != null) {
			randomEyes3D2.SetTargetAffinity (false);
			randomEyes3D2.trackBehind = false;
			randomEyes3D2.rangeOfMotion = 50;
		}

		if (CurrentPlayerType == PlayerAniController.PlayerType.Parrot) {
			PlayerAnimator.transform.localRotation = Quaternion.Euler(new Vector3 (0f, -30f, 0f));
		} else if (CurrentPlayerType == PlayerAniController.PlayerType.Unicorn) {
			PlayerAnimator.transform.localRotation = Quaternion.Euler(new Vector3 (0f, 45f, 0f));
		} else {
			PlayerAnimator.transform.localRotation = Quaternion.Euler( Vector3.zero);
		}
	}

	/// <summary>
	/// Cat and Unicorn have no Full trigger sent; every other type gets one on each present
	/// animator before the aim is released.
	/// </summary>
	public void MoveEndFull(){
		if (CurrentPlayerType == PlayerAniController.PlayerType.Cat || CurrentPlayerType == PlayerAniController.PlayerType.Unicorn) {
			MoveEnd ();
		} else {
			PlayerAnimator.SetTrigger ("Full");
			if (PlayerAnimator2 != null) {
				PlayerAnimator2.SetTrigger ("Full");
			}
			MoveEnd ();
		}
	}



	/// <summary>
	/// CanEatFood is set before the checks, so it becomes true even when the pet is full or is a
	/// Cat or Unicorn. Only the mouth-open triggers are skipped in those cases.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Pickup")) {
			CanEatFood = true;
			if (PlayerPrefsKey.GetStateHungerData () >= 100) {
				return;
			}
			
			if (CurrentPlayerType == PlayerAniController.PlayerType.Cat || CurrentPlayerType == PlayerAniController.PlayerType.Unicorn) {
				return;
			}

			PlayerAnimator.SetTrigger ("Open");			

			if (PlayerAnimator2 != null) {
				PlayerAnimator2.SetTrigger ("Open");
			}
		}
	}

	public void OnTriggerExit(Collider other){
		if (other.CompareTag ("Pickup")) {
			// Leaving always clears CanEatFood; a full pet's mouth never opened, so it gets no CloseNull.
			if (PlayerPrefsKey.GetStateHungerData () >= 100) {
				CanEatFood = false;
				return;
			}
			// Still true only if no OnPickUp happened since entry, meaning the food left uneaten,
			// so the mouth closes empty.
			if (CanEatFood == true) {
				CanEatFood = false;

				if (CurrentPlayerType == PlayerAniController.PlayerType.Cat || CurrentPlayerType == PlayerAniController.PlayerType.Unicorn) {
					return;
				}
					
				PlayerAnimator.SetTrigger ("CloseNull");
				if (PlayerAnimator2 != null) {
					PlayerAnimator2.SetTrigger ("CloseNull");
				}

			}
		}
	}
	#endregion
}
