/*
 * Serves as a static event hub for the pet screens and stores pet data in PlayerPrefs. Subscribers
 * attach to the static events, and callers raise them through the matching On* methods. Per-slot
 * data is kept under keys built from the slot enum's name plus "Level", "Star" or "Pet". A stored
 * 0 counts as unset, so level and star read back as 1 by default. ExpMult is the one value that
 * lives only in memory rather than in PlayerPrefs.
 */
using UnityEngine;

public class PetsManager : MonoBehaviour
{
		public delegate void PetsTurnHandler ();
		public static event PetsTurnHandler _petTurn;

		public delegate void PetSpawnCoinsHandler (int _coins);
		public static event PetSpawnCoinsHandler _petSpawnCoins;

		public delegate void PetToBattleHandler ();
		public static event PetToBattleHandler _petToBattle;

		public delegate void PetDeleteHandler (PetSlotType _type, bool isDelete = false);

		public static event PetDeleteHandler _petDelete;

		public delegate void ShowEggHandler (bool isOpen);

		public static event ShowEggHandler _showEgg;

		public delegate void RefreshDataHandler ();

		public static event RefreshDataHandler _refreshData;

		public delegate void OpenPetGroupHandler (bool isOpen);

		public static event OpenPetGroupHandler _openPetGroup;

		/// <summary>
		/// Each On* method invokes its event only when at least one handler is attached, because
		/// invoking a null delegate would throw.
		/// </summary>
		public static void OnPetTurn ()
		{
				if (_petTurn != null)
						_petTurn ();
		}

		public static void OnPetSpawnCoins (int _coins)
		{
				if (_petSpawnCoins != null)
						_petSpawnCoins (_coins);
		}

		public static void OnPetToBattle ()
		{
				if (_petToBattle != null)
						_petToBattle ();
		}

		public static void OnPetDelete (PetSlotType _type, bool isDelete = false)
		{
				if (_petDelete != null)
						_petDelete (_type, isDelete);
		}

		public static void OnShowEgg (bool isOpen)
		{
				if (_showEgg != null)
						_showEgg (isOpen);
		}

		public static void OnRefreshData ()
		{
				if (_refreshData != null)
						_refreshData ();
		}

		public static void OnOpenPetGroup (bool isOpen)
		{
				if (_openPetGroup != null)
						_openPetGroup (isOpen);
		}

		public static PetsType GetTargetPet ()
		{
				return (PetsType)PlayerPrefs.GetInt ("TargetPet");
		}

		public static void SetTargetPet (PetsType _pet)
		{
				PlayerPrefs.SetInt ("TargetPet", (int)_pet);
		}

		/// <summary>
		/// Holds a process-wide experience multiplier that is not persisted; it reads 0 until set
		/// and returns to 0 after ClearExpMult.
		/// </summary>
		public class ExpMult
		{
				private static float expMult;

				public static float GetExpMult ()
				{
						return expMult;
				}

				public static void SetExpMult (float _expMult)
				{
						expMult = _expMult;
				}

				public static void ClearExpMult ()
				{
						expMult = 0;
				}
		}

		/// <summary>
		/// Both an unset key and a level cleared by DeletePet read 0, which maps to level 1; a
		/// fresh slot therefore reports 1.
		/// </summary>
		public static int GetSlotLevel (PetSlotType _type)
		{
				if (PlayerPrefs.GetInt (_type.ToString () + "Level") == 0) {
						return 1;
				}
				return PlayerPrefs.GetInt (_type.ToString () + "Level");
		}

		public static void SlotLevelUp (PetSlotType _type)
		{
				// Reads through GetSlotLevel, so the first level-up on an unset slot writes 2 (1 +
				// 1), not 1.
				PlayerPrefs.SetInt (_type.ToString () + "Level", GetSlotLevel (_type) + 1);
		}

		public static PetSlotType GetPetSlot ()
		{
				return (PetSlotType)PlayerPrefs.GetInt ("TargetPetSlot");
		}

		public static void SetPetSlot (PetSlotType _type)
		{
				PlayerPrefs.SetInt ("TargetPetSlot", (int)_type);
		}

		public static int GetSlotStar (PetSlotType _type)
		{
				if (PlayerPrefs.GetInt (_type.ToString () + "Star") == 0) {
						return 1;
				}
				return PlayerPrefs.GetInt (_type.ToString () + "Star");
		}

		public static void SetSlotStar (PetSlotType _type, int _star)
		{
				PlayerPrefs.SetInt (_type.ToString () + "Star", _star);
		}

		public static PetsType GetSlotPet (PetSlotType _slotType)
		{
				return (PetsType)PlayerPrefs.GetInt (_slotType.ToString () + "Pet");
		}

		public static void SetSlotPet (PetSlotType _slotType, PetsType _petsType)
		{
				PlayerPrefs.SetInt (_slotType.ToString () + "Pet", (int)_petsType);
		}

		/// <summary>
		/// Clears the pet and its level but leaves the slot's star value in place; the level then
		/// reads back as 1.
		/// </summary>
		public static void DeletePet (PetSlotType _slotType)
		{
				PlayerPrefs.SetInt (_slotType.ToString () + "Pet", 0);
				PlayerPrefs.SetInt (_slotType.ToString () + "Level", 0);
		}

		public static float GetPetStar ()
		{
				if (PlayerPrefs.GetFloat ("PetStar") == 0) {
						return 1;
				}
				return PlayerPrefs.GetFloat ("PetStar");
		}

		public static float GetStarMult ()
		{
				if (PlayerPrefs.GetFloat ("PetStar") == 0) {
						return 1;
				}
				// Each star above 1 adds half to the multiplier: a stored star of 3 gives 1 + (3 -
				// 1) * 0.5 = 2, and 1 or unset gives 1.
				return 1 + (PlayerPrefs.GetFloat ("PetStar") - 1) * 0.5f;
		}

		public static void SetPetStar (float _Star)
		{
				PlayerPrefs.SetFloat ("PetStar", _Star);
		}

		/// <summary>
		/// Places the pet in the first free slot found by GetEmptySlot; when all three are taken,
		/// that returns None and the data is written under the None slot's keys.
		/// </summary>
		public static void GetPet (PetsType _petsType, int _star)
		{
				PetSlotType slotType = GetEmptySlot ();
				SetSlotPet (slotType, _petsType);
				SetSlotStar (slotType, _star);
		}

		/// <summary>
		/// Checks the slots in the order 1, 2, 3 and returns the first one holding PetsType.None,
		/// or None when all three are filled.
		/// </summary>
		public static PetSlotType GetEmptySlot ()
		{
				if (GetSlotPet (PetSlotType.PetSlot1) == PetsType.None)
						return PetSlotType.PetSlot1;
				else if (GetSlotPet (PetSlotType.PetSlot2) == PetsType.None)
						return PetSlotType.PetSlot2;
				else if (GetSlotPet (PetSlotType.PetSlot3) == PetsType.None)
						return PetSlotType.PetSlot3;
				return PetSlotType.None;
		}

		public static bool GetFreePet ()
		{
				// Any nonzero stored value counts as the free pet having been claimed.
				return PlayerPrefs.GetInt ("GetFreePet") == 0 ? false : true; 
		}

		public static void SetGetFreePet ()
		{
				PlayerPrefs.SetInt ("GetFreePet", 1);
		}

		public static bool HasFinishedPetTip ()
		{
				return PlayerPrefs.GetInt ("PetTip") == 0 ? false : true;
		}

		public static void FinishedPetTip ()
		{
				PlayerPrefs.SetInt ("PetTip", 1);
		}
}
