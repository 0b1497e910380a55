/*
 * Keeps the selected battle pet spawned as a child of this object. In the scene named "Level" it
 * spawns at Start, and in menus it respawns when the pet group closes or the player set opens, so
 * the shown pet follows PetsManager's current choice. On a moveToPos victory the object slides
 * down toward targetPos. Handlers are attached in OnEnable and removed in OnDisable, so a disabled
 * creator ignores these events.
 */
using UnityEngine;
using Holoville.HOTween;

public class PetCreator : MonoBehaviour
{
    public Transform targetPos;
    private GameObject myPet;
    public PetCreator()
        : base()
    {

    }
    // Use this for initialization
    void Start()
    {
        if (Application.loadedLevelName == "Level")
        {
            CreatePet();
        }
    }

    void OnEnable()
    {
        Manager.Level._victroy += Handle_victroy;
        MenuManager._playerSet += Handle_playerSet;
        PetsManager._openPetGroup += Handle_openPetGroup;
    }

    void Handle_openPetGroup(bool isOpen)
    {
        // Closing the pet group may have changed the chosen pet, so the old instance is removed
        // and a new one is built from the current state.
        if (!isOpen)
        {
            if (myPet)
            {
                Destroy(myPet);
            }
            CreatePet();
        }
    }

    void Handle_playerSet(bool isOpen)
    {
        if (isOpen)
        {
            if (myPet)
            {
                Destroy(myPet);
            }
            CreatePet();
        }
    }

    void Handle_victroy(victroyType type)
    {
        if (type == victroyType.moveToPos)
        {
            Debug.Log("test");
            // Tweens over half a second to two units below targetPos, and the pet parented here
            // moves along with it.
            HOTween.To(transform, 0.5f, new TweenParms().Prop("position", targetPos.position + new Vector3(0, -2, 0)).Ease(EaseType.EaseInSine));
        }
    }

    void OnDisable()
    {
        Manager.Level._victroy -= Handle_victroy;
        MenuManager._playerSet -= Handle_playerSet;
        PetsManager._openPetGroup -= Handle_openPetGroup;
    }

    private void CreatePet()
    {
        // When no pet is chosen, nothing is spawned.
        if (PetsManager.GetTargetPet() != PetsType.None)
        {
            string petname = PetsManager.GetTargetPet().ToString();
            // Loads the prefab under Resources/Pets whose name matches the PetsType enum name.
            GameObject g = (GameObject)Instantiate(Resources.Load<GameObject>("Pets/" + petname));
            g.transform.position = transform.position;
            Pets p = g.GetComponent<Pets>();
            p.SetPetStar((PetStarType)((int)PetsManager.GetPetStar()));
            g.transform.SetParent(transform);
            myPet = g;
        }
    }
}
