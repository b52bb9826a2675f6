/*
 * Swaps the look of one furniture or dress slot in a room. SpecificInit finds the furniture info
 * panel, gives every data entry its room and type, and redraws the saved selection.
 * ImmediateReaction opens that panel for this slot. The panel can then call SelectCurrentTag to
 * record a choice and ShowCurrentTagObj to apply it. A material entry retextures the target
 * renderers, and a prefab entry replaces the children of the first target. The two name getters
 * map the slot type and the room to fixed strings.
 */
using UnityEngine;

public class ReplacFurnitureReaction : Reaction
{

	public enum FurnitureType
	{
		Bed,
		Bedding,//被套
		Carpet,//地毯
		Decoration,
		Floor,
		IceBox,
		Light,
		Painting,
		Sofa,
		Table,
		Television,
		Wallpaper,
		Window,
		DayNight,
		Hat,
		Eye,
		Glasses,
		Skin
	}

	/// <summary>
	/// Stays null if no UIFurnitureInfo exists at init, in which case reacting does nothing.
	/// </summary>
	private UIFurnitureInfo uifurnitureinfo;
	public PlayerStateManager.Room room;
	[HideInInspector]
	public FurnitureData[] furnituredatas = new FurnitureData[0];
	/// <summary>
	/// The objects being restyled; outdoor slots use exactly the first two, and prefab entries
	/// always attach to the first.
	/// </summary>
	public GameObject[] replacefurnitureparent;
	public FurnitureType currentFurnitureType;
	public bool is_outdoor;

	public string AddHat = string.Empty;
	public string AddGlasses = string.Empty;

	protected override void SpecificInit ()
	{
		if(currentFurnitureType == FurnitureType.Hat)
		{
			if(replacefurnitureparent[0] == null)
			{

			}
		}
		uifurnitureinfo = FindObjectOfType<UIFurnitureInfo>();

		for(int i = 0; i < furnituredatas.Length; i++)
		{
			furnituredatas[i].Init(room,currentFurnitureType);
		}

		// Runs after every entry has been initialized, so the scene shows the saved choice as soon
		// as the slot starts.
		ShowSelecttagObj();
	}

	protected override void ImmediateReaction ()
	{
		if(uifurnitureinfo != null)
		{
			uifurnitureinfo.ShowFurnitureInfo(this);
		}
	}

	/// <summary>
	/// Every entry flagged as selected is applied in turn, so if several are flagged, the last
	/// one's look stays.
	/// </summary>
	public void ShowSelecttagObj()
	{
		for(int i = 0; i < furnituredatas.Length; i++)
		{
			if(furnituredatas[i].furniture_is_slelect)
			{
				ShowCurrentTagObj(i);
			}
		}
	}

	public void ShowCurrentTagObj(int _current_tag)
	{
		// Outdoor entries come in two banks of four: tag t styles the first target and tag t + 4
		// the second. For example, tag 1 uses entries 1 and 5, so the array needs at least t + 5
		// entries.
		if(is_outdoor)
		{
			FurnitureMetialData furnitureMetialdata = furnituredatas[_current_tag] as FurnitureMetialData;
			if(furnitureMetialdata != null)
			{
				replacefurnitureparent[0].GetComponent<MeshRenderer>().material = Resources.Load(furnitureMetialdata.furniture_material,typeof(Material)) as Material;
			}

			FurnitureMetialData furnitureMetialdata2 = furnituredatas[_current_tag + 4] as FurnitureMetialData;
			if(furnitureMetialdata2 != null)
			{
				replacefurnitureparent[1].GetComponent<MeshRenderer>().material = Resources.Load(furnitureMetialdata2.furniture_material,typeof(Material)) as Material;
			}
		}else
		{
			FurnitureMetialData furnitureMetialdata = furnituredatas[_current_tag] as FurnitureMetialData;
			if(furnitureMetialdata != null)
			{
				foreach(GameObject obj in replacefurnitureparent)
				{
					// In the dress room only the Skin and Eye types change materials; any other
					// dress type skips this block.
					if(room == PlayerStateManager.Room.DressRoom)
					{

						if(currentFurnitureType == FurnitureType.Skin)
						{
							// For that product name, skin goes through PlayerChangeSet instead of
							// a renderer. The mark is cleared once the player's level reaches the
							// unlock level; for example, unlock level 3 at current level 5 clears
							// it.
							if(Application.productName.CompareTo("Talking Dog") == 0)
							{
								PlayerChangeSet _playerChange = FindObjectOfType<PlayerChangeSet>();
								if(_playerChange != null)
								{
									if(furnitureMetialdata.furniture_unlocklevel <= PlayerPrefsKey.GetGameCurrentLevelData())
									{
										furnitureMetialdata.furniture_is_mark = false;
									}
									_playerChange.ChangePlayerDogDresss(furnitureMetialdata.furniture_name,furnitureMetialdata.furniture_material,furnitureMetialdata.furniture_is_mark);
								}
							}else
							{
								SkinnedMeshRenderer _skinnedMeshRender = obj.GetComponent<SkinnedMeshRenderer>();
								// The renderer hands back a copy of its material array, so the
								// edited array must be assigned back for the change to show.
								Material[] _newmaterial = _skinnedMeshRender.materials;
								_newmaterial[0] = Resources.Load(furnitureMetialdata.furniture_material,typeof(Material)) as Material;
								_skinnedMeshRender.materials = _newmaterial;
							}
						}else if(currentFurnitureType == FurnitureType.Eye)
						{
							// This branch always reads the first target, whichever target the loop
							// is on.
							SkinnedMeshRenderer _skinnedMeshRender = replacefurnitureparent[0].GetComponent<SkinnedMeshRenderer>();
							if(_skinnedMeshRender == null)
							{
								MeshRenderer _meshRender = replacefurnitureparent[0].GetComponent<MeshRenderer>();
								Material _newmaterial = _meshRender.material;
								_newmaterial = Resources.Load(furnitureMetialdata.furniture_material,typeof(Material)) as Material;
								_meshRender.material = _newmaterial;

								if(replacefurnitureparent.Length > 1)
								{
									MeshRenderer _meshRender2 = replacefurnitureparent[1].GetComponent<MeshRenderer>();
									_meshRender2.material = _newmaterial;
								}


							}else
							{
								Material[] _newmaterial = _skinnedMeshRender.materials;
								// A skinned eye mesh with several material slots takes the new
								// material in slot 1; one with a single slot takes it in slot 0.
								if(_newmaterial.Length > 1)
								{
									_newmaterial[1] = Resources.Load(furnitureMetialdata.furniture_material,typeof(Material)) as Material;
									_skinnedMeshRender.materials = _newmaterial;
								}else
								{
									_newmaterial[0] = Resources.Load(furnitureMetialdata.furniture_material,typeof(Material)) as Material;
									_skinnedMeshRender.materials = _newmaterial;
								}
							}

						}
					}else
					{
						obj.GetComponent<MeshRenderer>().material = Resources.Load(furnitureMetialdata.furniture_material,typeof(Material)) as Material;
					}
				}
			}

			// Checked separately from the material case, so an entry of neither type changes
			// nothing.
			FurnitureGameObjectData furnitureGameObjectData = furnituredatas[_current_tag] as FurnitureGameObjectData;
			if(furnitureGameObjectData != null)
			{
				// The results include the parent itself first, so skipping index 0 destroys only
				// its children and their descendants. The destroy takes effect at the end of the
				// frame.
				Transform[] _trans = replacefurnitureparent[0].GetComponentsInChildren<Transform>();
				int _child_index = 0;
				foreach(Transform t in _trans)
				{
					if(_child_index >= 1)
					{
						Destroy(t.gameObject);
					}
					_child_index++;
				}
				GameObject _newObj = null;
				// For hats and glasses, a non-empty suffix is appended to the prefab path, so the
				// path becomes the stored path followed by AddHat or AddGlasses.
				if(currentFurnitureType == FurnitureType.Hat && !string.IsNullOrEmpty(AddHat))
				{
					_newObj = Instantiate(Resources.Load(furnitureGameObjectData.furniture_gameobj + AddHat,typeof(GameObject))) as GameObject;
				}else if(currentFurnitureType == FurnitureType.Glasses && !string.IsNullOrEmpty(AddGlasses))
				{
					_newObj = Instantiate(Resources.Load(furnitureGameObjectData.furniture_gameobj + AddGlasses,typeof(GameObject))) as GameObject;
				}else
				{
					_newObj = Instantiate(Resources.Load(furnitureGameObjectData.furniture_gameobj,typeof(GameObject))) as GameObject;
				}
				_newObj.SetActive(true);
				_newObj.transform.parent = replacefurnitureparent[0].transform;
				// Only dress room items are snapped to the attach point. Elsewhere the new object
				// keeps its spawned world placement under the new parent.
				if(room == PlayerStateManager.Room.DressRoom)
				{
					_newObj.transform.localPosition = Vector3.zero;
					_newObj.transform.localScale = Vector3.one;
					_newObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
				}
			}
		}
	}

	/// <summary>
	/// Records the choice without changing visuals; an index outside the array leaves every entry
	/// deselected. The chosen entry's resource path goes to SetFurnitreState.
	/// </summary>
	public void SelectCurrentTag(int _current_tag)
	{
		for(int i = 0; i < furnituredatas.Length; i++)
		{
			if(i == _current_tag)
			{
				FurnitureGameObjectData furnitureGameObjectData = furnituredatas[i] as FurnitureGameObjectData;
				if(furnitureGameObjectData != null)
				{
					furnituredatas[i].SetFurnitreState(furnitureGameObjectData.furniture_gameobj);
				}else
				{
					FurnitureMetialData furnitureMetialdata = furnituredatas[i] as FurnitureMetialData;
					if(furnitureMetialdata != null)
					{
						furnituredatas[i].SetFurnitreState(furnitureMetialdata.furniture_material);
					}
				}
				furnituredatas[i].SetFurnitreIsSelect(true);
			}else
			{
				furnituredatas[i].SetFurnitreIsSelect(false);
			}
		}
	}

	/// <summary>
	/// Each type maps to a fixed string. The four dress types get a Dress_ prefix, with Glasses
	/// giving Dress_Glass.
	/// </summary>
	public string GetFurntureTypeName()
	{
		string _name = string.Empty;
		switch(currentFurnitureType)
		{
			case FurnitureType.Bed:
				_name = "Bed";
				break;
			case FurnitureType.Bedding:
				_name = "Bedding";
				break;
			case FurnitureType.Carpet:
				_name = "Carpet";
				break;
			case FurnitureType.Decoration:
				_name = "Decoration";
				break;
			case FurnitureType.Floor:
				_name = "Floor";
				break;
			case FurnitureType.IceBox:
				_name = "IceBox";
				break;
			case FurnitureType.Light:
				_name = "Light";
				break;
			case FurnitureType.Painting:
				_name = "Painting";
				break;
			case FurnitureType.Sofa:
				_name = "Sofa";
				break;
			case FurnitureType.Table:
				_name = "Table";
				break;
			case FurnitureType.Television:
				_name = "Television";
				break;
			case FurnitureType.Wallpaper:
				_name = "Wallpaper";
				break;
			case FurnitureType.Window:
				_name = "Window";
				break;
			case FurnitureType.DayNight:
				_name = "DayNight";
				break;
			case FurnitureType.Hat:
				_name = "Dress_Hat";
				break;
			case FurnitureType.Eye:
				_name = "Dress_Eye";
				break;
			case FurnitureType.Glasses:
				_name = "Dress_Glass";
				break;
			case FurnitureType.Skin:
				_name = "Dress_Skin";
				break;
		}

		return _name;
	}

	/// <summary>
	/// A room not listed here yields an empty string.
	/// </summary>
	public string GetFurntureSceneName()
	{
		string _name = string.Empty;

		switch(room)
		{
			case PlayerStateManager.Room.OutDoor:
				_name = "OutDoorRoom";
				break;
			case PlayerStateManager.Room.LivingRoom:
				_name = "LivingRoom";
				break;
			case PlayerStateManager.Room.BedRoom:
				_name = "BedRoom";
				break;
			case PlayerStateManager.Room.Kitchenroom:
				_name = "KitchenRoom";
				break;
			case PlayerStateManager.Room.DressRoom:
				_name = "DressRoom";
				break;

		}

		return _name;
	}
}
