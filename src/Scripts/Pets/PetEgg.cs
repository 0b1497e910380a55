/*
 * Runs the egg-hatching view: each tap shakes the egg and reveals the next crack line. The tap
 * after the last line hatches a random pet with a random star rating and shows it in place.
 * GetPetButton then stores the rolled pet through PetsManager, discards the preview and marks the
 * free pet as claimed. petType and star hold the roll between the hatch and the button press.
 */
using UnityEngine;
using Holoville.HOTween;

public class PetEgg : MonoBehaviour
{
    private float startSize;
    public GameObject pets;
    public GameObject getPetButton;
    public GameObject[] lines;
    private int tapTimes = 0;
    private int targetTimes = 0;
    private GameObject myPet;
    private PetsType petType;
    private int star;

    public ParticleSystem eggEffect;
    public GameObject tipHand;

    void OnEnable()
    {
        // Resets the crack state each time the egg is shown; tapTimes is not reset here.
        startSize = transform.localScale.x;
        pets.SetActive(false);
        targetTimes = 0;
        transform.eulerAngles = Vector3.zero;
        foreach (GameObject g in lines)
        {
            g.SetActive(false);
        }
        if (!PetsManager.GetFreePet())
        {
            tipHand.SetActive(true);
        }
    }

    void OnMouseDown()
    {
        if (targetTimes < lines.Length)
        {
            HOTween.Kill(transform);
            transform.eulerAngles = Vector3.zero;
            HOTween.Shake(transform, 0.25f, new TweenParms().Prop("eulerAngles", new Vector3(0, 0, Random.Range(-15, 15)))
                .Prop("position", transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f) ,0)), 0.1f, 0.12f);
            tapTimes += 1;
            // tapTimes is 0 before the increment, so every tap passes this check, reveals one line
            // and resets the count. With four lines, the fifth tap hatches the egg.
            if (tapTimes >= 1)
            {
                lines[targetTimes].SetActive(true);
                targetTimes += 1;
                tapTimes = 0;
            }
            // tapTimes is back to 0 here, so the pitch always works out to 3.
            AudioManager.OnAudioPlay("IceFrozen", 0.6f, 3 - tapTimes * 0.2f);
        }
        else
        {
            GetRandomPet();
            AudioManager.OnAudioPlay("ChestOpen", 1f, 1f);
            eggEffect.Play();
            transform.eulerAngles = Vector3.zero;
            transform.parent.gameObject.SetActive(false);
        }
        tipHand.SetActive(false);
    }

    private void GetRandomPet()
    {
        GameObject[] pets = Resources.LoadAll<GameObject>("Pets/");
        // The int overload of Random.Range excludes its maximum, so with 5 prefabs this yields 1
        // to 5. PetsType values 1 to N must name the prefabs loaded below.
        int petindex = Random.Range(1, pets.Length + 1);
        petType = (PetsType)petindex;
        star = GetTargetStar();
        GameObject g = Resources.Load<GameObject>("Pets/" + ((PetsType)petindex).ToString());
        GameObject gv = (GameObject)Instantiate(g);
        Pets p = gv.GetComponent<Pets>();
        p.SetPetStar((PetStarType)star);
        gv.transform.position = transform.position;
        getPetButton.SetActive(true);
        myPet = gv;
    }

    private int GetTargetStar()
    {
        int star = 0;
        // The float range includes 100. A roll up to 65 gives one star, above 65 up to 95 gives
        // two, and above 95 gives three, roughly 65, 30 and 5 percent.
        float value = Random.Range(0f,100f);
        if (value <= 65)
        {
            star = 1;
        }
        else if (value <= 95)
        {
            star = 2;
        }
        else if (value <= 100)
        {
            star = 3;
        }
        Debug.Log(star);
        return star;
    }

    public void GetPetButton()
    {
        PetsManager.OnShowEgg(false);
        getPetButton.SetActive(false);
        pets.SetActive(true);
        Destroy(myPet);
        PetsManager.GetPet(petType, star);
        PetsManager.OnRefreshData();
        PetsManager.SetGetFreePet();
        AudioManager.OnAudioPlay("Button01", 1f, 1f);
    }
}
